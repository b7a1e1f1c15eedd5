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
        [ProtoEnum]VREC_CreateRecording = 1,
        [ProtoEnum]VREC_EndRecording = 2,
        [ProtoEnum]VREC_GetCameraNames = 3,
        [ProtoEnum]VREC_SearchRecordings = 4,
        [ProtoEnum]VREC_PurgeRecordings = 5,
        [ProtoEnum]VREC_UpdateComment = 6,
        [ProtoEnum]VREC_DeleteRecording = 7,
    }
}
