using ProtoBuf;

namespace bradavan.rios.fts
{
    /// <summary>
    /// The transfer of one file of a package to one recipient.
    /// </summary>
    [ProtoContract]
    public class FTS_Transfer
    {
        [ProtoMember(1)] public byte[] RequestId { get; set; }
        [ProtoMember(2)] public byte[] TransId { get; set; }
        [ProtoMember(3)] public byte[] FileId { get; set; }
        [ProtoMember(4)] public FTS_File File { get; set; }
        [ProtoMember(5)] public bool UserAction { get; set; }
        [ProtoMember(6)] public uint RecipientID { get; set; }
        [ProtoMember(7)] public string RecipientName { get; set; }
        [ProtoMember(8)] public string ByteCounts { get; set; }
        [ProtoMember(9)] public string UploadProgress { get; set; }
        [ProtoMember(10)] public ulong BytesTransfered { get; set; }
        [ProtoMember(11)] public ulong BytesTotal { get; set; }
        [ProtoMember(12)] public PB_TRANS_STATUS TranState { get; set; }
        [ProtoMember(13)] public PB_ACK_STATUS AckState { get; set; }
        [ProtoMember(14)] public PB_FILE_STATUS FileStatus { get; set; }
    }
}
