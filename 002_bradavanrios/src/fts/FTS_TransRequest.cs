using ProtoBuf;
using System.Collections.Generic;

namespace bradavan.rios.fts
{
    /// <summary>
    /// One file package: its files, the transfer to each recipient and the destinations.
    /// </summary>
    [ProtoContract]
    public class FTS_TransRequest
    {
        [ProtoMember(1)] public byte[] RequestID { get; set; }
        [ProtoMember(2)] public string Name { get; set; }
        /// <summary>FILETIME ticks, UTC.</summary>
        [ProtoMember(3)] public ulong RequestDateTime { get; set; }
        [ProtoMember(4)] public uint SenderID { get; set; }
        [ProtoMember(5)] public PB_REQUEST_STATUS RequestState { get; set; }
        [ProtoMember(6)] public List<FTS_File> Files { get; } = new List<FTS_File>();
        [ProtoMember(7)] public List<FTS_Transfer> Transfers { get; } = new List<FTS_Transfer>();
        [ProtoMember(8)] public List<RIOSContact> Destinations { get; } = new List<RIOSContact>();
    }
}
