/*
 * Codes and fixed-layout records for file transfer: PDU codes, element tags, transfer, file and
 * request states, and packed structs whose field order and byte sizes StructLayout fixes for
 * marshaling. Several enums run in parallel with equal numbers, so a value casts from one to the
 * other without remapping.
 */
using System;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHW.FTS
{
    #region Enums

    /// <summary>
    /// Matches FTS_USER_ACTION member by member, 0 to 4, so a cast between the two keeps the
    /// meaning.
    /// </summary>
    public enum USERRESPONSE
    {
        USERRESPONSE_NONE,
        USERRESPONSE_PROMPTED,
        USERRESPONSE_ACCEPTED,
        USERRESPONSE_REJECTEd,
        USERRESPONSE_TIMEOUT
    }

    /// <summary>
    /// Same order and values, 0 to 7, as FTS_STATUS: Pending is 0, Delivered 5, Error 7.
    /// </summary>
    public enum TRANSFERSTATE
    {
        TRANSFERSTATE_Pending,
        TRANSFERSTATE_Uploading,
        TRANSFERSTATE_Ready,
        TRANSFERSTATE_Requested,
        TRANSFERSTATE_Downloading,
        TRANSFERSTATE_Delivered,
        TRANSFERSTATE_Cancelled,
        TRANSFERSTATE_Error
    }


    public enum FTSTATE
    {
        FTSTATE_Disabled,
        FTSTATE_Enabled
    }

    public enum FTSRESULT
    {
        FTSRESULT_Success = 0,
        FTSRESULT_OperationFailed = 1
    }

    public enum FTS_Parameters
    {
        MAX_FILENAME = 200,
        /// <summary>
        /// Evaluates to 1024; as an enum member it needs an (int) cast before use as a size.
        /// </summary>
        DTP_BLOCKSIZE = (1024 * 1),
        RIOS_FTS_DEBUG = 12100,
        RIOS_FTS_DATA = 5917
    }

    public enum FTSPDUCODE
    {
        /// <summary>
        /// Declared first but pinned to 255, outside the real codes; ERROR then restarts the count
        /// at 0.
        /// </summary>
        FTSPDUCODE_Invalid = 0xFF,

        FTSPDUCODE_ERROR = 0,
        FTSPDUCODE_TRANSFER_REQUEST,
        FTSPDUCODE_TRANSFER_RESPONSE,
        FTSPDUCODE_DATA_BLOCK,
        FTSPDUCODE_ACK_DATA_BLOCK,
        FTSPDUCODE_ABORT_TRANSFER,
        FTSPDUCODE_MAILBOX_REQUEST,
        FTSPDUCODE_MAILBOX_DATA,
        FTSPDUCODE_TRANS_STATUS,
        FTSPDUCODE_STATUS_DATA,
        FTSPDUCODE_MAILBOX_AUTO,
        FTSPDUCODE_TRANSFER_ACK,

        /// <summary>
        /// FILE_STATUS, REQUEST_STATUS and DELETE_REQUEST continue at 12 to 14; MAILBOX_NOTIFY is
        /// pinned to 16, leaving 15 unused.
        /// </summary>
        FTSPDUCODE_FILE_STATUS,
        FTSPDUCODE_REQUEST_STATUS,
        FTSPDUCODE_DELETE_REQUEST,
        FTSPDUCODE_MAILBOX_NOTIFY = 16
    }

    /// <summary>
    /// No two tags share a value; runs after pinned members give FileState 89, FileID to BytesTotal
    /// 98 to 104, CheckSum to Data 40 to 43, RequestState and AckState 113 to 114, FileDateTime and
    /// RequestDateTime 45 to 46, so one member inserted after RequestID would land on TransID's
    /// 105.
    /// </summary>
    public enum FTSIE
    {
        Invalid = 0XFF,

        FTSPDUCode = 1,
        Version = 4,
        CreationTime = 88,
        FileState,
        FTSResult = 25,

        ErrorString = 27,
        NumTransfers = 96,
        MessageID = 29,
        RequestID = 97,
        FileID,
        FileIDs,
        SenderID,
        RecipientID,
        TransferState,
        BytesTransfered,
        BytesTotal,
        IDs = 30,
        FTSPDU = 31,
        Name = 32,
        RIOSAssets = 34,
        DestList = 35,
        FileSize = 39,
        CheckSum,
        FileName,
        SeqNumber,
        Data,
        TransID = 105,
        TransIDs = 112,
        RequestState,
        AckState,
        ID = 44,
        FileDateTime,
        RequestDateTime,
        Transfer = 130,
        Transfers = 131,
        File = 132,
        Files = 133,
        TransferRequest = 134,
        TransferRequests = 135
    }

    /* File Transfer upload direction */
    public enum FTS_DIR
    {
        /// <summary>
        /// Starts at 1, so a default FTS_DIR of 0 matches neither direction.
        /// </summary>
        UPLOAD = 1,
        DOWNLOAD = 2
    }

    public enum FTS_ERROR
    {
        FE_FILE_NOT_FOUND = 0x0,
        FE_BEGIN_RECEIVE = 0x1
    }

    /* File Transfer State */
    public enum FTS_STATUS
    {
        TS_Pending,
        TS_Uploading,
        TS_Ready,
        TS_Requested,
        TS_Downloading,
        TS_Delivered,
        TS_Cancelled,
        TS_Error
    }

    #endregion

    #region Structures

    /* File Transfer Mailbox structure */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct TFileTransferMessage
    {
        public uint msgSize;
        public uint Code;
        public uint numTransfers;
        /// <summary>
        /// Marshaled inline as 16 single bytes; a default struct leaves this array null until
        /// assigned.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 16)]
        public byte[] request_id;                    /* Request Identification         */
    }

    /// <summary>
    /// Four 4-byte fields with Pack = 1 give exactly 16 bytes: msgSize at offset 0, Code 4, NodeID
    /// 8, StatusRequest 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 16)]
    public struct TFileTransferReqMailbox
    {
        public UInt32 msgSize;
        public UInt32 Code;
        public uint   NodeID;
        public uint   StatusRequest;
    }

    /// <summary>
    /// 4 + 4 + 16 + 4 = 28 bytes with no padding: file_guid at offsets 8 to 23, BlockID at 24.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 28)]
    public struct TFileTransferReqBlock
    {
        public UInt32 msgSize;            /* message size, overall PDU size */
        public UInt32 Code;               /* PDUType here */
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 16)]
        public byte[]    file_guid;         /* file_guid */
        public uint      BlockID;          /* block ID to request */
    }

    /* File Transfer data structure */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 32)]
    public struct TFileTransferBlock
    {
        /// <summary>
        /// 4 + 4 + 16 + 4 + 4 = 32 bytes: the same first 24 bytes as TFileTransferReqBlock, then
        /// fileSize at 24 and BlockID at 28.
        /// </summary>
        public uint msgSize;            /* message size, overall PDU size */
        public uint Code;               /* PDUType here */
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.U1, SizeConst = 16)]
        public byte[] file_guid;                   /* file_guid */
        public uint fileSize;           /* filesize in bytes */
        public uint BlockID;            /* block id */
    } 

    /* File Transfer Mailbox structure */
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi, Size = 16)]
    public struct TFileTransferMailboxData
    {
	    public uint msgSize;
	    public uint Code;
	    public uint NodeID;
	    public uint numTransfers;
    }

    /* File Transfer Node */
    public struct TFTNodeAddress
    {
	    /// <summary>
	    /// Copying a node copies cri by value but shares its Buffer array reference, so both copies
	    /// see one receive array.
	    /// </summary>
	    public TFTConnection    cri;			        /* connection */
	    public uint			    NodeID;			    /* Node ID */
	    public uint			    CID;			    /* connection ID */
	    public string		    IPAddress;          /* address */
	    /// <summary>
	    /// Int16 holds -32768 to 32767, so a port such as 40000 cast to it reads as -25536.
	    /// </summary>
	    public Int16          Port;
    }

    public struct TFTConnection
    {
        public uint      CID;				    /* connection ID */
        public uint      destNodeId;
        public byte[]    Buffer;			    /* this is our recv buffer */
        public uint	     BufferSize;    	    /* size of data in the Buffer */
        public uint	     BufferAllocated;    	/* how much has been allocated to Buffer */
        public uint      IP;                    /* connection ip address */
    } 
    #endregion

 
    #region State Machine Declarations

    /// <summary>
    /// INVALID is 0, the default here and in FTS_FILE_STATUS; FTS_REQUEST_STATUS defaults to NEW.
    /// </summary>
    public enum FTS_TRANS_STATUS
    {
        INVALID,
        PENDING,
        READY,
        ACCEPTED,
        REJECTED,
        ERROR,
        DELIVERED
    }

    public enum FTS_FILE_STATUS
    {
        INVALID,
        PENDING,
        AVAILABLE,
        ERROR,
        PROCESSED
    }

    public enum FTS_REQUEST_STATUS
    {
        NEW,
        PENDING,
        AVAILABLE,
        ARCHIVED,
        DELETED
    }


    public enum FTS_USER_ACTION
    {
        TR_NONE,
        TR_USER_PROMPTED,
        TR_USER_ACCEPT,
        TR_USER_REJECT,
        TR_TIMEOUT_REJECT
    }

    /// <summary>
    /// Matches FTSPDUCODE 0 to 10 name for name, with STATUS_REQUEST in TRANS_STATUS's slot 8;
    /// codes 11 to 16 have no opcode.
    /// </summary>
    public enum FTS_OPCODE
    {
        FTO_ERROR,
        FTO_TRANSFER_REQUEST,
        FTO_TRANSFER_RESPONSE,
        FTO_DATA_BLOCK,
        FTO_ACK_DATA_BLOCK,
        FTO_ABORT_TRANSFER,
        FTO_MAILBOX_REQUEST,
        FTO_MAILBOX_DATA,
        FTO_STATUS_REQUEST,
        FTO_STATUS_DATA,
        FTO_MAILBOX_AUTO

    }

    /// <summary>
    /// NACK is 0, so a default status reads as NACK.
    /// </summary>
    public enum FTS_ACK_STATUS
    {
        NACK,
        ACK
    }
    #endregion
}
