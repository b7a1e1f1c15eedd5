using System;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.RSCP
{
    /// <summary>Struct to Chat Picture message</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_ChatPicture
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;

        /// <summary>RSCP_ID_CHAT_PICTURE_CODE</summary>
        public UInt32	Code;

        /// <summary>ClientID of chat room picture belongs to</summary>
        public UInt32	SenderID;

        /// <summary>Number of ClientIDs in Member list ClientID 1, ClientID 2 etc</summary>
        public UInt16	NumMembers;

        /// <summary>Type of Picture, Jpg, Png etc</summary>
        public UInt16	Type;

        /// <summary>Size of picture, not including header</summary>
        public UInt32	ImageSize;
    }

    /// <summary>Struct to GPS Location Request message</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_GPS_Location
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;

        /// <summary>RSCP_ID_GPS_LOCATION_CODE</summary>
        public UInt32	Code;
        
        /// <summary>RIOS ID of asset sending GPS</summary>
        public UInt32	SenderID;

        /// <summary>Latitudinal coordinate of object (from -90 to +90)</summary>
        public double	Latitude;
        
        /// <summary>Longitudinal coordinate of object (from -180 to +180)</summary>
        public double	Longitude;
    }

    /// <summary>Struct to GPS Map Team message</summary>
    /// <summary>see COM_MAP_TEAM_DATA_CODE description of message type</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_GPS_MapTeam
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_ID_GPS_MAPTEAM_CODE</summary>
        public UInt32	Code;

        /// <summary>ID of RIOS asset to send to</summary>
        public UInt16 netID;

        /// <summary>Controls what type of data is being sent and how masks are treated</summary> 
        /// <summary>(see COM_MAP_TEAM_#### constants)</summary>
        public UInt16 MessageType;
    }

    /// <summary>struct to GPS group message</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_GPS_ViewGroup
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_ID_GPS_VIEW_GROUP_CODE</summary>
        public UInt32	Code;

        /// <summary>Number of COM ports to send message to</summary>
        public UInt32	NumPorts;

        /// <summary>Which COM port owns local asset, NetID 2 = suite, NetID 3 = IC-706</summary>
        public UInt32	NetID;
        
        /// <summary>" Last element is NULL"</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] guid;
    }

    /// <summary>Struct to Launching Applet</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TRSCP_Launch_Applet
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_COMMAND_TYPE_CODE</summary>
        public UInt32	Code;

        /// <summary>See RSCP_GUID_</summary>
        public UInt32	appletID;

        /// <summary>Id of the site to start the applet on</summary>
        /// <remarks>SiteID of 0 Launch</remarks>
        public Int32 SiteID;
        
        /// <summary>GUID for an Applet</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] guid;

        /// <summary>Command Line to Launch Applet with</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
        public byte[] cmdline;
    }

    /// <summary>MediaSession Command message</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_MediaSession_Command
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_ID_MEDIASESSION_COMMAND_CODE</summary>
        public UInt32	Code;
        
        /// <summary>See RSCP_MSCOMMAND_</summary>
        public UInt32	CommandCode;
        
        /// <summary>Optional</summary>
        public UInt32	AssetID;
        
        /// <summary>Optional for some operations</summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] guid;
    }


    /// <summary>Struct to Asset PTT</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 16)]
    public struct TRSCP_PTTAsset
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_GET_ASSET_PTT </summary>
        public UInt32	Code;
        
        /// <summary>ID of COM port asset belongs to</summary>
        public UInt32	netID;
        
        /// <summary>ID of asset to PTT</summary>
        public UInt32	AssetID;

        /// <summary>TRUE or FALSE</summary>
        public UInt32	PTTActive;
    }

    /// <summary>Struct to Net Volume Message</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 20)]
    public struct TRSCP_Set_Net_Volume
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_SET_NET_VOLUME </summary>
        public UInt32	Code;
        
        /// <summary>ID of Netwok to Set Volume</summary>
        public UInt32	NetId;

        /// <summary>Channel Volume</summary>
        /// <remarks>Valid values are Defined in CAudioPort class </remarks>
        public double NetVolume;
    }


    /// <summary>Struct to Sound Output Mode</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 8)]
    public struct TRSCP_Sound_Output_Mode
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_SET_SOUND_OUT_MODE </summary>
        public UInt32	Code;
        
        /// <summary>Valid values are Defined in CRouter class RS_OUTMODE_ </summary>
        public UInt32	SoundOutputMode;
    }


    /// <summary>Struct to Volume Level</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4, Size = 16)]
    public struct TRSCP_VolumeLevel
    {
        /// <summary>Length of message, including fixed header</summary>
        public UInt32	MsgSize;
        
        /// <summary>RSCP_SET_ASSET_VOLUME </summary>
        public UInt32	Code;
        
        /// <summary>RSCP_VOLUME_ customer volume to set to.</summary>
        public UInt32	VolLevelOne;
        
        /// <summary>
        /// Second volume level. The three UInt32 levels follow the 8-byte header in declaration
        /// order, so reordering them changes the wire layout.
        /// </summary>
        public UInt32	VolLevelTwo;
        
        /// <summary>
        /// Third volume level. With Pack = 4 the levels sit back to back at offsets 8, 12 and 16.
        /// </summary>
        public UInt32	VolLevelThree;
    }

    #region Site information management structures

    /// <summary>Constains information about a site for use in Web clients</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 112)]
    public struct TSiteEntry
    {
        /// <summary>Non-zero if the local site is connected to this site</summary>
        public byte Connected;
        
        /// <summary>One if this is the site that the web client is logged onto, zero otherwise</summary>
        public byte LogonSite;
        
        /// <summary>Unique identifier for the site</summary>
        public UInt16 SiteID;
        
        /// <summary>Number of connected COM ports P1-P32 in this site</summary>
        public UInt16 NumPhysicalPorts;
        
        /// <summary>Colour identity for the web client</summary>
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Color;
        
        /// <summary>Site name, NTS with max length = 31 bytes</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]	
        public string Name;

        /// <summary>Site local IP address, NTS with max length = 63 bytes</summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]	
        public string IP;
        
        /// <summary>Number of Relay ports, R1-P-32 in this site</summary>
        public UInt16 NumRelayPorts;
        
        /// <summary>Session flags ??? Describes differences in session settings when on the site with respect to your site</summary>
        [MarshalAs(UnmanagedType.U4)]
        public uint SessionFlags;
    }

    #endregion

}
