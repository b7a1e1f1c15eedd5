using ProtoBuf;

namespace bradavan.video.relay
{
    /// <summary>
    /// Numeric values are the wire format, so changing or reusing one breaks messages between
    /// clients and service.
    /// </summary>
    [ProtoContract]
    public enum VideoRecorderCommandCodes
    {
        [ProtoEnum]CREATE_VIDEO_RECORDING = 1,
        [ProtoEnum]END_VIDEO_RECORDING = 2,
        [ProtoEnum]GET_CAMERA_LIST = 3,
        [ProtoEnum]SEARCH_VIDEO_RECORDING = 4,
        [ProtoEnum]PURGE_VIDEO_RECORDING = 5,
        [ProtoEnum]UPDATE_VIDEO_RECORDING = 6,
        [ProtoEnum]DELETE_VIDEO_RECORDING = 7,
        [ProtoEnum]GET_CAMERA_NAMES_RESULT = 8,
        [ProtoEnum]GET_VIDEO_INFO_RESULT = 9,
    }
}
