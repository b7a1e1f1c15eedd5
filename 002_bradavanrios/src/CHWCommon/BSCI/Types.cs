using System;
using System.Collections.Generic;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    #region TBSCI_Basic

    /// <summary>
    /// Common 8-byte header: the size and code ints are the first 8 bytes of every message struct
    /// below.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 8)]
    public struct TBSCI_Basic
    {
        public int MsgSize;		// Size of basic message
        public int Code;			// Basic message code
    };

    #endregion
    
    #region TBSCI_CI_Update

    /// <summary>
    /// Size here is the byte length of the CI data that follows the entry.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 8)]
    public struct TBSCI_CI_Update
    {
        public uint PortID;
        public uint Size;			        // Size of the CI. If any change in CI, CI_DATA.Size
    };

    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 8)]
    public struct TBSCI_CI_Updates
    {
        public uint MsgSize;
        public uint Code;
    };

    #endregion

    #region TBSCI_MediaBlock

    /// <summary>
    /// Six uints at Pack 4 give exactly 24 bytes; adding a field without raising Size would
    /// truncate it.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential, 
        Pack = 4,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 24)]
    public struct TBSCI_MediaBlock
    {
        public uint MsgSize;
        public uint Code;
        public uint sourceNetId;
        public uint sourcePort;
        public uint MediaFlags;
        public uint Timestamp; // Add a dword on the end so I don't have to recompile everything else.

        // MediaFlags bits below the TS level (bits 16-23) for video feed requests.
        public const uint MEDIA_VIDEOREQ = 1;
        public const uint MEDIA_SCREEN = 2;
        public const uint MEDIA_CPM_UIDATA = 4;
    };

    #endregion

    #region TBSCI_ModuleMessage

    /// <summary>
    /// The 12-byte header is followed by the payload; MsgSize covers header plus payload.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,  
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 12)]
    public struct TBSCI_ModuleMessage
    {
        public uint MsgSize;		// Size of entire message
        public uint Code;			// BSCI module messages
        public uint DestinationModule;   // e.g. MODULE_RECORDER
    };

    #endregion

    #region TBSCI_NetUpdate

    /// <summary>
    /// With Pack 1 the fields take 4+4+4+4+1+128+1+1+2 = 149 bytes with no padding, matching Size.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 1,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 149)]
    public struct TBSCI_NetUpdate
    {
        public uint MsgSize;
        public uint Code;
        public uint NetID;          // The unique net ID number
        public uint PrivateID;      // used for TEXT_RECORD on NET_CHAT
        public byte Type;           // The type of Net (refer NET_TYPE)
        /// <summary>
        /// The marshaller needs exactly 128 bytes here; a shorter or longer array fails to marshal.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 128)]
        public byte[] Name;		// Up to 100 characters
        public byte NetAction;		// This net requires action. NET_ACTION_ADDNET, NET_ACTION_DELNET, NET_ACTION_ADDMB, etc.
        public byte InsertIndex;    // For use with NET_ACTION_ADDNET
        /// <summary>
        /// NumMembers gives the count of member records that follow this header in the same
        /// message.
        /// </summary>
        public ushort NumMembers;	// Total number of net members. Max. 200 for single net.  X02_MSG_NETUPD contains NetMembers
    };
   

    #endregion

    #region TBSCI_Config

    /// <summary>
    /// The fields are 4+4+16+4 = 28 bytes, so Pack 4 adds no padding.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
       Pack = 4,             
       CharSet = System.Runtime.InteropServices.CharSet.Unicode,
       Size = 28)]
    public struct TBSCI_Config0
    {
        public uint MsgSize;		// Size of entire message
        public uint Code;			// Basic message code
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 16)]
        public byte[] ConfigGuid;  // GUID of configuration	
        public uint SiteID;           //[C->S]
    }

    /// <summary>
    /// With Pack 1 the fields take 4+4+1+2+16+32+4+4+16 = 83 bytes; SiteListOffset sits unaligned
    /// at byte 9.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 1,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 83)]
    public struct TBSCI_Config1
    {
        public uint MsgSize;        // 4    Size of entire 
        public uint Code;           // 4	- Basic message code: config type1
        public byte Version;        // 1 bytes
        /// <summary>
        /// This offset locates the site list within the message, which follows the fixed part.
        /// </summary>
        public ushort SiteListOffset;     // 
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 16)]
        public byte[] ConfigGuid;   // 16	- GUID of configuration
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 32)]
        public byte[] SystemName;   // 32	- Means system name in Server
        public uint SiteID;                // 4	- SiteID
        public uint NumSites;              // 4	- Number of all sites
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 16)]
        public byte[] SuperUserID;  // 16 - Super User
    };

    /// <summary>
    /// Two uints plus a 64-byte string give 72 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 4,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 72)]
    public struct TBSCI_Config1Conf
    {
        public uint MsgSize;
        public uint Code;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 64)]
        public byte[] ErrorString;
    };

    /// <summary>
    /// 4+4+1 = 9 bytes with Pack 1; without it the struct would pad to 12.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1,Size = 9,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct TBSCI_ConfigReq {
	    public uint MsgSize;
	    public uint Code;
	    public byte Type;
    };
    
    #endregion

    #region TBSCI_LogonReq

    /// <summary>
    /// Thirteen ints give 52 bytes; the 314 and 316 forms below are leading subsets of this layout.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential, 
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 52)]
    public struct TBSCI_LogonAns
    {
        public int MsgSize;
        public int Code;
        public int Result;
        public int NumServers;
        public int AssetID;
        public int UserRights;
        public int NumPhysicalPorts;
        public int SiteID;
        public int ServerVersion;
        public int NumPorts;		            // Number of ports.
        public int VideoBasePort;		        // Starting port of the ports in one site.
        public int SessionFlags;                // EN_SESSION_FLAG
        public int UserRights2;
    };

    /// <summary>
    /// These eight ints, 32 bytes, are the first fields of TBSCI_LogonAns, so a longer answer can
    /// be read as this shorter form.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential, 
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 32)]
    public struct TBSCI_LogonAns314 {
	    public int MsgSize;
	    public int Code;
	    public int Result;
	    public int NumServers;
	    public int AssetID;
	    public int UserRights;
	    public int NumPhysicalPorts;
	    public int SiteID;
    }

    /// <summary>
    /// The first twelve ints, 48 bytes, of TBSCI_LogonAns, without UserRights2.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential, 
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 48)]
    public struct TBSCI_LogonAns316 {
	    public int MsgSize;
	    public int Code;
	    public int Result;
	    public int NumServers;
	    public int AssetID;
	    public int UserRights;
	    public int NumPhysicalPorts;
	    public int SiteID;
            public int ServerVersion;
            public int NumPorts;                        // Number of ports.
            public int VideoBasePort;	                // Starting port of the ports in one site.
            public int SessionFlags;                    // EN_SESSION_FLAG
    }

    /// <summary>
    /// Sequential at Pack 4 gives the wire offsets (UserID at 28, Username at 116, Password at 216,
    /// ending at 316 = Size); explicit offsets would put the arrays' references at offsets a 64-bit
    /// process cannot load.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
            System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4,
            CharSet = System.Runtime.InteropServices.CharSet.Unicode, Size = 316)]
    public struct TBSCI_LogonReq {
	    public int MsgSize;
        public int Code;
	    public int BSCIVersion;
	    public int SiteID;
	    public int ClientID;
	    public int LogonToAsset;
	    public int ApplicationType;
        /// <summary>
        /// The 32-byte UserID spans offsets 28 to 59, so AudioCompression starts at 60.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
	    public byte[] UserID;       // incoming logon string, nul can be last.
	    public int AudioCompression;	// signals that audio is compressed
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
	    public byte[] ClientName;		// client station name
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 16)]
	    public byte[] GUID;			// traffic key for encryption of all traffic other than logon
	    public uint SessionFlags;		// EN_SESSION_FLAG
        /// <summary>
        /// Username spans 116 to 215 and Password spans 216 to 315, with no gap between them.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] Username;       // Username string 100 chars max, nul can be last.
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] Password;       // password string 100 chars max, nul can be last.
    };

    #endregion

    #region TBSCI_NotLicensed

    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential, 
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 8)]
    public struct TBSCI_NotLicensed {
        public int MsgSize;
        public int Code;
    };

    #endregion

    #region TBSCI_PortAuthData

    /// <summary>
    /// Pack 2 places NumPorts right after the 2-byte SiteID at offset 10, giving 4+4+2+4 = 14
    /// bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 2, Size = 14,
                                                 CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct TBSCI_PortAuthData
    {
        /// <summary>
        /// Per the formula here, with 3 ports the size is 0x7C + 0x0A*4 = 124 + 40 = 164 bytes.
        /// </summary>
        public uint MsgSize;		// 4 bytes - Size of entire message = 0x7C + 0x0A * (1 + NumPorts)
        public uint Code;			// 4 bytes - BSCI module messages
        public ushort SiteID;		// 2 bytes - [S->C] Site ID of incoming port auth data
        public uint NumPorts;		// 4 bytes - [S->C] Number of ports in auth data
    };

    #endregion

    #region TBSCI_TransmissionLogEvent

    /// <summary>
    /// The four single bytes pad the header to a 4-byte boundary at 12 bytes; event records follow.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 4,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 12)]
    public struct TBSCI_TransmissionLogEvent
    {
        public uint MsgSize;		// Size of entire message
        public uint Code;                    // Message Code
        public byte Version;                 /* Internal library Version. */
        public byte Dummy1;
        public byte Dummy2;
        public byte Dummy3;
        // TransmissionLogEvent: variable size array
    };
    #endregion
    
    #region TBatchItem

    /// <summary>
    /// Not a marshalled layout: the dictionary is a reference, so copying the struct shares the
    /// same map.
    /// </summary>
    public struct TBatchItem {
	    public uint BatchID;
	    public Dictionary<uint, TCFGItem> CFGItems;
    };

    #endregion
    
    #region TCIs

    /// <summary>
    /// Holds the items for one asset; copies of the struct share the Items dictionary.
    /// </summary>
    public struct TCIs {
	    public uint AssetID;
	    public Dictionary<uint, TCFGItem> Items;
    };
    
    #endregion

    #region TRIOSSite

    /// <summary>
    /// With Pack 1 the fields take 32+4+64+1+3 = 104 bytes; the dummy bytes pad to a 4-byte
    /// multiple.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 1,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 104)]
    public struct TRIOSSite
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 32)]
        public byte[] Name;
        public uint ID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 64)]
        public byte[] IP;
        public byte Selected;
        public byte dum1, dum2, dum3;
    };

    /// <summary>
    /// Same layout as TRIOSSite but with a 16-byte IP field: 32+4+16+1+3 = 56 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 1,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 56)]
    public struct TRIOSSiteIP4
    {
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 32)]
        public byte[] Name;
        public uint ID;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray,
            SizeConst = 16)]
        public byte[] IP;
        public byte Selected;
        public byte dum1, dum2, dum3;
    };
    
    #endregion

    #region TRSCPLogon

    /// <summary>
    /// Only the first 16 bytes are declared; Size reserves 116 bytes, so the rest marshals as
    /// zeros.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Explicit,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 116)]
    public struct TRSCPLogon
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        private uint MsgSize;
        [System.Runtime.InteropServices.FieldOffset(4)]
        private uint Code;
        [System.Runtime.InteropServices.FieldOffset(8)]
        private uint ScreenID;
        [System.Runtime.InteropServices.FieldOffset(12)]
        private uint RSCPVersion;
    };

    #endregion

    #region TLegacyGPSLocation

    /// <summary>
    /// At Pack 4 the doubles sit at offsets 4 and 12, with no padding: 4+8+8+4+4+4 = 32 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(
        System.Runtime.InteropServices.LayoutKind.Sequential,
        Pack = 4,
        CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        Size = 32)]
    public struct TLegacyGPSLocation
    {
        public uint Timestamp;
        public double Longitude;
        public double Latitude;
        public uint AssetID;
        public float Heading;
        public float Speed;
        public uint Flags;
    };

    #endregion

}
