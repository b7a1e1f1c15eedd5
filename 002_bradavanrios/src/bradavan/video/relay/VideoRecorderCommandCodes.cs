/*
 * Defines protobuf-serialized command codes for a video recorder relay: seven request codes, two
 * result codes, and a second name for each request code.
 */
using ProtoBuf;

namespace bradavan.video.relay
{
    [ProtoContract]
    public enum VideoRecorderCommandCodes
    {
        [ProtoEnum]VREC_CreateRecording = 1,
        [ProtoEnum]VREC_EndRecording = 2,
        [ProtoEnum]VREC_GetCameraNames = 3,
        [ProtoEnum]VREC_SearchRecordings = 4,
        [ProtoEnum]VREC_PurgeRecordings = 5,
        [ProtoEnum]VREC_UpdateComment = 6,
        [ProtoEnum]VREC_DeleteRecording = 7,
        /// <summary>
        /// Result codes 8 and 9 have no second name.
        /// </summary>
        [ProtoEnum]GET_CAMERA_NAMES_RESULT = 8,
        [ProtoEnum]GET_VIDEO_INFO_RESULT = 9,
        /// <summary>
        /// Each alias shares its request code's value, so both names serialize to the same number
        /// and cannot be told apart after reading.
        /// </summary>
        [ProtoEnum]CREATE_VIDEO_RECORDING = VREC_CreateRecording,
        [ProtoEnum]END_VIDEO_RECORDING = VREC_EndRecording,
        [ProtoEnum]GET_CAMERA_LIST = VREC_GetCameraNames,
        [ProtoEnum]SEARCH_VIDEO_RECORDING = VREC_SearchRecordings,
        [ProtoEnum]PURGE_VIDEO_RECORDING = VREC_PurgeRecordings,
        [ProtoEnum]UPDATE_VIDEO_RECORDING = VREC_UpdateComment,
        [ProtoEnum]DELETE_VIDEO_RECORDING = VREC_DeleteRecording
    }
}
