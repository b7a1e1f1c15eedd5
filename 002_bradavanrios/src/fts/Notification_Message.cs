using ProtoBuf;

namespace bradavan.rios.fts
{
    /// <summary>
    /// A mailbox notification; it carries the package it is about.
    /// </summary>
    [ProtoContract]
    public class Notification_Message
    {
        [ProtoMember(1)] public FTS_TransRequest fts_req { get; set; }
    }
}
