using ProtoBuf;

namespace bradavan.rios.fts
{
    /// <summary>
    /// The bytes of one block of a file; FTS_Message carries the file and offset it belongs to.
    /// </summary>
    [ProtoContract]
    public class FTS_FileBlock
    {
        [ProtoMember(1)] public byte[] Data { get; set; }
    }
}
