using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Audio block header. The wire header is packed to 17 bytes (StreamID is followed directly by
    /// the net id); this struct keeps natural alignment, so senders move bytes 12..19 to 9..16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_AudioBlock
    {
        public uint MsgSize;
        public uint Code;
        public byte StreamID;
        public uint sourceNetId;
        public uint sourcePortId;
    }

    /// <summary>Start (0) or end (1) of talking on a net.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_AudioActive
    {
        public uint MsgSize;
        public uint Code;
        public uint NetID;
        public uint DestPortID;
        public uint Action;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_UpdateReq
    {
        public uint MsgSize;
        public uint Code;
        public uint ApplicationType;
        public uint ClientVersion;
    }

    /// <summary>Result is the update's size in bytes; 0 means no update.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_UpdateAns
    {
        public uint MsgSize;
        public uint Code;
        public uint Result;
    }

    /// <summary>Header of an update block; the data follows it. An 8-byte block ends the update.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_UpdateBlock
    {
        public uint MsgSize;
        public uint Code;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_UpdateAck
    {
        public uint MsgSize;
        public uint Code;
        public uint Ack;
    }

    /// <summary>Wire form of TRIOS_DataRequest.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_DataRequest
    {
        public uint MsgSize;
        public uint Code;
        public uint RequestID;
        public DREQ_TYPE RequestType;
    }

    /// <summary>
    /// Chat picture header (20 bytes); NumMembers member ids (4 bytes each) and then the image
    /// follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_ChatPicture
    {
        public uint MsgSize;
        public uint Code;
        public uint SenderID;
        public uint NumMembers;
        public ushort Type;     /* ENumCHWChatPictureMethod */
        public ushort Reserved;
    }

    /// <summary>Moves a port to a new position in a net (code 15).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBSCI_NetChangePos
    {
        public uint MsgSize;
        public uint Code;
        public uint NetID;
        public uint PortID;
        public uint NewPos;
    }
}
