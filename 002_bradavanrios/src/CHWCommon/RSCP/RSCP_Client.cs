/*
 * Defines the RSCP wire vocabulary: numeric codes for message kinds, media block types,
 * configuration operations and screen and menu options, plus fixed-layout structs that mirror
 * binary messages. Most message structs open with the same two uint fields, MsgSize and Code,
 * which TRSCPBasic holds alone, so those eight bytes can be read first and the full struct chosen
 * afterwards. StructLayout and MarshalAs attributes fix field order, padding and inline array
 * lengths for marshaling through the interop Marshal class, so changing a field's type or position
 * shifts the offset of every later field. Several enums number their members by position, so
 * inserting a member changes the value of each implicit member after it.
 */
using System;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.RSCP
{
    /// <summary>
    /// Holds the protocol version as a compile-time constant.
    /// </summary>
    public static class RSCPVersion
    {
        /// <summary>
        /// Being const, 16 is copied into each referencing assembly when that assembly is compiled,
        /// so a new value only reaches dependents after they are rebuilt.
        /// </summary>
        public const uint RSCP_VERSION = 16;
    }

    /// <summary>
    /// Members without an explicit value count up from 0 in declaration order, so MBT_UNKNOWN is 0,
    /// MBT_H264_NAL_UNIT is 10 and CONTROLKEY is 14. The last six members are aliases that reuse
    /// earlier values rather than taking new ones.
    /// </summary>
    public enum ENumMediaBlockType
    {
        MBT_UNKNOWN,
        MBT_AUDIO,
        MBT_MJPEG_FRAME,
        MBT_SDP_PACKET,
        MBT_RTP_PACKET,
        MBT_GPS_RECORD,
        MBT_RTSP_MJPEG_MULAW_AUDIO,
        MBT_RTSP_MJPEG_FRAME,
        MBT_MULTI_LOCATION_UPDATE,
        MBT_SINGLE_LOCATION_UPDATE,
        MBT_H264_NAL_UNIT,
        MBT_MAP_OBJECT,
        /// <summary>
        /// TEXTCHAT, POINTCHAT and CONTROLKEY get 12, 13 and 14 only because they follow
        /// MBT_MAP_OBJECT, so inserting a member above them renumbers them.
        /// </summary>
        TEXTCHAT,
        POINTCHAT,
        CONTROLKEY,
        /// <summary>
        /// An alias may name a member declared later. VideoMjpeg resolves through JPEG to
        /// MBT_MJPEG_FRAME, which is 2, and VideoH264 resolves through H264_TCP to 10.
        /// </summary>
        VideoMjpeg = JPEG,
        VideoH264 = H264_TCP,
        JPEG = MBT_MJPEG_FRAME,
        /// <summary>
        /// The two H264 names differ: H264_UDP maps to the RTP packet type (4), while H264_TCP maps
        /// to the NAL unit type (10).
        /// </summary>
        H264_UDP = MBT_RTP_PACKET,
        H264_TCP = MBT_H264_NAL_UNIT,
        /// <summary>
        /// Because an alias shares its target's value, a switch cannot list both as constant cases,
        /// and converting such a value to text may give either name.
        /// </summary>
        GISMESSAGE = MBT_MAP_OBJECT
    }

    /// <summary>
    /// Values run from SetAllParameters at 0 to OP_SHOW_SITE_RESULTS at 12. The OP_ and RCFG_OP_
    /// members after that are aliases; for example, OP_MERGE_READWRITE_DEVICE equals SetAllAndEdit,
    /// which is 2.
    /// </summary>
    public enum RCFG_OP
    {
        SetAllParameters,
        GetAllParameters,
        SetAllAndEdit,
        ApplyAndRestart,
        EditAudioConfig,
        ShowUserAdmin,
        ShowGlobalConfig,
        SetSiteList,
        Reset_Connections,
        EditSiteList,
        ShowFTSWindow,
        ShowFTSv2Window,
        OP_SHOW_SITE_RESULTS,
        /// <summary>
        /// Each alias names its target instead of a number, so reordering the members above moves
        /// the alias and its target together.
        /// </summary>
        OP_MERGE_READONLY_DEVICE = SetAllParameters,
        OP_MERGE_READWRITE_DEVICE = SetAllAndEdit,
        OP_GET_AUDIO_READWRITE_DEVICE = EditAudioConfig,
        OP_GET_USERADMIN_SESSION = ShowUserAdmin,
        OP_GET_CONFIGADMIN_SESSION = ShowGlobalConfig,
        OP_SITELIST_READWRITE_DEVICE = EditSiteList,
        RCFG_OP_SENDFILES = ShowFTSWindow,
        RCFG_OP_OPEN_V2FILETRANSFER = ShowFTSv2Window
    }

    /// <summary>
    /// Values run 0 to 6 in declaration order. ABT_NONE is 0, so it is also the default value of
    /// the enum.
    /// </summary>
    public enum RC_ABT
    {
        ABT_NONE,
        ABT_NUMERIC_PAD,
        ABT_KEYBOARD,
        ABT_SELECTOR,
        ABT_LOAD,
        ABT_SAVE,
        ABT_DELETE
    }

    /// <summary>
    /// Plain sequential values 0 to 4, with MAC_ITEM_ACTION as the default.
    /// </summary>
    public enum RC_MAC
    {
        MAC_ITEM_ACTION,
        MAC_LOAD,
        MAC_SAVE,
        MAC_UP,
        MAC_ADDITEM
    }

    /// <summary>
    /// Each member is a single bit, so members combine with bitwise OR. Without a Flags attribute,
    /// ToString on a combination such as MIF_SUBMENU | MIF_DIR (0x0A) prints the number rather than
    /// the names.
    /// </summary>
    public enum RC_MIF
    {
        MIF_BTN_PLUSMINUS = 0x01,
        MIF_SUBMENU = 0x02,
        MIF_FILE = 0x04,
        MIF_DIR = 0x08,
        /// <summary>
        /// 0x10 is the highest bit here, so any combination of these flags lies between 0x01 and
        /// 0x1F.
        /// </summary>
        MIF_READONLY = 0x10
    }

    /// <summary>
    /// Uses the same single-bit scheme as RC_MIF. For example, MUF_BTN_LOAD | MUF_BTN_UP is 0x05,
    /// and a mask test against each member recovers each button.
    /// </summary>
    public enum RC_MUF
    {
        MUF_BTN_LOAD = 0x01,
        MUF_BTN_SAVE = 0x02,
        MUF_BTN_UP = 0x04,
        MUF_BTN_NEWDIR = 0x08,
        MUF_BTN_ADDITEM = 0x10
    }

    /// <summary>
    /// Sequential values from UCH_INITIAL_VOLUME at 0 to UCH_SCREEN_VIEW_MODES at 9.
    /// </summary>
    public enum RC_UCH
    {
        UCH_INITIAL_VOLUME,
        UCH_MUTE,
        UCH_SELECTION,
        UCH_DISPATCHMODE,
        UCH_CLOSING,
        UCH_OTHER,
        UCH_INITIALIZE,
        UCH_CLOSE_ALL,
        UCH_CLIENT_CREATE,
        UCH_SCREEN_VIEW_MODES
    }

    public enum RC_UCH_ASSET
    {
        UCH_ASSET_BEING_CLOSED,
        UCH_ASSET_NOT_VISIBLE,
        UCH_ASSET_VISIBLE
    }

    /// <summary>
    /// Three states instead of a bool: RSCP_NO is 0 and RSCP_YES is 1, matching false and true when
    /// cast to an integer, and RSCP_DONT_CHANGE is 2.
    /// </summary>
    public enum RC_VALUE
    {
        RSCP_NO,
        RSCP_YES,
        RSCP_DONT_CHANGE
    }

    /// <summary>
    /// Values 0 to 5, with WSM_DISCONNECTED as 0 and therefore the default.
    /// </summary>
    public enum RC_WSM
    {
        WSM_DISCONNECTED,
        WSM_NETS,
        WSM_ASSET_MAP,
        WSM_CONFIG,
        WSM_LOGON,
        WSM_EMPTY
    }

    /// <summary>
    /// Backed by uint so that SF_ALL_OPTIONS can hold 0xFFFFFFFF, a literal an int-based enum would
    /// reject without an unchecked conversion.
    /// </summary>
    public enum SCREEN_FLAGS : uint
    {
        /// <summary>
        /// Each option is one bit. The nine defined bits run from 0x001 to 0x100, so a mask of all
        /// nine options is 0x1FF.
        /// </summary>
        SF_MENU_BUTTONS = 0x00000001,
        SF_RX_LIST = 0x00000002,
        SF_ASSET_GRID = 0x00000004,
        SF_SITE_SELECTOR = 0x00000008,
        SF_BUTTON_LABELS = 0x00000010,
        SF_ALLCALL_BUTTON = 0x00000020,
        SF_WSM_SELECTOR = 0x00000040,
        SF_BANDWIDTH_METER = 0x00000080,
        SF_RELAY_PORTS = 0x00000100,

        /// <summary>
        /// Sets all 32 bits, including bits no option uses. A test such as (flags &amp;
        /// SF_RELAY_PORTS) != 0 succeeds for this value, but an equality comparison with 0x1FF
        /// fails.
        /// </summary>
        SF_ALL_OPTIONS = 0xFFFFFFFF
    }

    /// <summary>
    /// Codes 0 to 73 are implicit and sequential. Explicit values restart the count at 80, 85 and
    /// 91, which leaves gaps at 74 to 79, 81 to 84 and 89 to 90. The last code, RSCP_NETPORTROW, is
    /// 91 plus 11, which is 102.
    /// </summary>
    public enum RSCP_CODES
    {
        /* 0 */ RSCP_LOGON,
        /* 1 */ RSCP_RESET_REQUEST,
        /* 2 */ RSCP_SCREEN_CONFIG,
        /* 3 */ RSCP_CONNECTION_ESTABLISHED,
        /* 4 */ RSCP_CONNECTION_LOST,
        /* 5 */ RSCP_SITE_LIST,
        /* 6 */ RSCP_ASSET_UPDATE,
        /* 7 */ RSCP_ASSET_DELETE,
        /* 8 */ RSCP_REDRAW,
        /* 9 */ RSCP_MENU_BUTTON_SET,
        /* 10 */ RSCP_SITE_CLICK,
        /* 11 */ RSCP_MENU_BUTTON_CLICK,
        /* 12 */ RSCP_ASSET_TOP_CLICK,
        /* 13 */ RSCP_ASSET_MAP_CLICK,
        /* 14 */ RSCP_ASSET_RX_CLICK,
        /* 15 */ RSCP_NET_UPDATE,
        /* 16 */ RSCP_NET_DELETE,
        /* 17 */ RSCP_SET_OPERATION_FLAGS,
        /* 18 */ RSCP_ASSET_TOP_UP,
        /* 19 */ RSCP_ASSET_RX_UP,
        /* 20 */ RSCP_ASSET_MAP_UP,
        /* 21 */ RSCP_ASSET_NET_UP,
        /* 22 */ RSCP_ASSET_NET_CLICK,
        /* 23 */ RSCP_NET_CENTER_CLICK,
        /* 24 */ RSCP_NET_CENTER_UP,
        /* 25 */ RSCP_SERVER_DISCONNECT,
        /* 26 */ RSCP_MENU_UPDATE,
        /* 27 */ RSCP_MENU_ACTION,
        /* 28 */ RSCP_SHOW_OVERLAY,
        /* 29 */ RSCP_OVERLAY_EXIT,
        /* 30 */ RSCP_SPECIAL_WINDOW_SHOW,
        /* 31 */ RSCP_SPECIAL_WINDOW_DATA,
        /* 32 */ RSCP_SPECIAL_WINDOW_OPENED,
        /* 33 */ RSCP_SPECIAL_WINDOW_CLOSED,
        /* 34 */ RSCP_SPECIAL_WINDOW_CLOSE,
        /* 35 */ RSCP_SET_ASSET_BITMAP,
        /* 36 */ RSCP_RXLIST_SET,
        /* 37 */ RSCP_CHANGE_RX_POS,
        /* 38 */ RSCP_MY_ASSET_ID,
        /* 39 */ RSCP_ALLCALL_CLICK,
        /* 40 */ RSCP_ALLCALL_UP,
        /* 41 */ RSCP_ALLCALL_POS,
        /* 42 */ RSCP_CHAT_LINE,
        /* 43 */ RSCP_SET_AUDIO_MODE,
        /* 44 */ RSCP_SITE_CONNECTED,
        /* 45 */ RSCP_VOLUME_CONTROL,
        /* 46 */ RSCP_INSTANT_REPLAY,
        /* 47 */ RSCP_LOG_ACTIVITY,
        /* 48 */ RSCP_PROHIBIT_TRANSMIT,
        /* 49 */ RSCP_ALERT_SIGNAL,
        /* 50 */ RSCP_BANDWIDTH_VALUES,
        /* 51 */ RSCP_DISPATCH_MODE,
        /* 52 */ RSCP_PTT,
        /* 53 */ RSCP_SELECT_ITEM,
        /* 54 */ RSCP_SELECT_VIEWMODE,
        /* 55 */ RSCP_PAGING_ACTION,
        /* 56 */ RSCP_PAGING_UPDATE_CONFIG,
        /* 57 */ RSCP_MEDIA_BLOCK,
        /* 58 */ RSCP_TRANSMISSION_LOG_EVENT,
        /* 59 */ RSCP_TRANSMISSION_LOG_SHOW,
        /* 60 */ RSCP_RECALL_TRANSMISSION_REQUEST,
        /* 61 */ RSCP_GPS_VIEW_GROUP,
        /* 62 */ RSCP_CHAT_PICTURE,
        /* 63 */ RSCP_CHW_LAUNCH_APPLET,
        /* 64 */ RSCP_CHW_VIDEO_EVENT,
        /* 65 */ RSCP_CHW_MODULE_MESSAGE,
        /* 66 */ RSCP_CI_UPDATE,
        /* 67 */ RSCP_CHW_CLIENT_MESSAGE,
        /* 68 */ RSCP_CHW_REQUEST_CONFIG,
        /* 69 */ RSCP_CHW_REQUEST_RESTART,
        /* 70 */ RSCP_PORT_PERMISSIONS,
        /* 71 */ RSCP_MEDIA_SESSION_COMMAND,
        /* 72 */ RSCP_GPS_MAP_TEAM,
        /* 73 */ RSCP_GPS_LOCATION,
        /* 74-79 */ /* Reserved */
        /* 80 */ RSCP_CLIENT_CONFIG = 80,
        /* 81-84 */ /* Reserved */
        /* 85 */ RSCP_CHANNEL_PTT_DOWN = 85,
        /* 86 */ RSCP_CHANNEL_PTT_UP,
        /* 87 */ RSCP_SET_NET_VOLUME,
        /* 88 */ RSCP_SET_FOOTPEDAL_CHANNEL,
        /* 89 */ //Reserved
        /* 90 */ //Reserved
        /* 91 */ RSCP_LOGOFF = 91,
        /* 92 */ RSCP_SHOW_IR_PLAYBACK,
        /* 93 */ RSCP_ASSET_PTT_EVENT,
        /* 94 */ RSCP_SOUND_OUTPUT_MODE,
        /* 95 */ RSCP_SOUND_VOLUME,
        /* 96 */ RSCP_RECALL_AUDIO_BLOCK,
        /* 97 */ RSCP_AUDIO_BLOCK,
        /* 98 */ RSCP_SHOW_CHANNELS,
        /* 99 */ RSCP_SENDINSTANTRECALLAUDIO,
        /* 100 */ RSCP_ASSETINFO_REFERENCETONE,
        /* 101 */ RSCP_INSERT_CHANNELVIEW_ROW,
        /* 102 */ RSCP_NETPORTROW,
        /// <summary>
        /// These trailing aliases reuse existing codes rather than extending the range:
        /// RSCP_SETAUDIOMODE is 43 and RSCP_CLIENTCONFIG is 80.
        /// </summary>
        RSCP_SETAUDIOMODE = RSCP_SET_AUDIO_MODE,
        RSCP_CLIENTCONFIG = RSCP_CLIENT_CONFIG,
        /// <summary>
        /// RSCP_DISCONNECT equals RSCP_LOGOFF (91), not RSCP_SERVER_DISCONNECT (25), so the two
        /// disconnect names carry different codes.
        /// </summary>
        RSCP_DISCONNECT = RSCP_LOGOFF,
        RSCP_PTTASSET = RSCP_ASSET_PTT_EVENT,
        RSCP_SET_AUDIO_SOUND_OUTPUT_MODE = RSCP_SOUND_OUTPUT_MODE,
        RSCP_VOLUME_LEVEL = RSCP_SOUND_VOLUME,
        /// <summary>
        /// RSCP_INSTANTRECALLAUDIO is 96, while RSCP_SENDINSTANTRECALLAUDIO is 99 and
        /// RSCP_INSTANT_REPLAY is 46, so similar names do not mean equal codes.
        /// </summary>
        RSCP_INSTANTRECALLAUDIO = RSCP_RECALL_AUDIO_BLOCK
    }

    /// <summary>
    /// Only one list id is defined, and it starts at 1, so 0 names no list.
    /// </summary>
    public enum SelectionListIDs
    {
        SELID_SITE_LIST = 1
    }

    /* RSCP Message Structures */

    /* Generic */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPBasic
    {
        /// <summary>
        /// An eight-byte header, with MsgSize at offset 0 and Code at offset 4, matching the first
        /// two fields of most message structs below.
        /// </summary>
        public uint MsgSize;
        /// <summary>
        /// Code is a uint while RSCP_CODES is int-based, so comparing them needs a cast such as
        /// (RSCP_CODES)header.Code.
        /// </summary>
        public uint Code;
    }

    /* Generic event */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPEvent
    {
        /// <summary>
        /// Same two fields and size as TRSCPBasic, so the same eight bytes read identically through
        /// either struct.
        /// </summary>
        public uint MsgSize;
        public uint Code;
    }

    /* Logon With Id */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPLogon
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// ScreenID sits at offset 8 and RSCPVersion at 12, right after the header. Inside this
        /// struct, a simple reference to the name RSCPVersion finds this field rather than the
        /// static class of the same name.
        /// </summary>
        public uint ScreenID;
        public uint RSCPVersion;
    } /* #define RSCP_LOGON 0 */

    /* Reset Client */
    /* #define RSCP_RESET_REQUEST 1 */

    /* Screen Configuration */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPScreenConfig
    {
        public uint MsgSize;
        public uint Code;
    }; /* #define RSCP_SCREEN_CONFIG 2 */

    /* Connection Established */
    /* #define RSCP_CONNECTION_ESTABLISHED 3 */

    /* Connection Lost */
    /* #define RSCP_CONNECTION_LOST 4 */

    /* Site List */
    [StructLayout(LayoutKind.Sequential, Size = 16, Pack = 4)]
    public struct TRSCPSiteList
    {
        public uint MsgSize;
        public uint Code;
        public uint LogonToAnySite;
        public uint NumSites;
        /// <summary>
        /// Sites is laid out inline as 256 TSiteEntry values whatever NumSites holds.
        /// ShowBackground therefore comes after all 256 entries, and its offset depends on
        /// TSiteEntry's marshaled size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public TSiteEntry[] Sites;
        public uint ShowBackground;
    } /* #define RSCP_SITE_LIST 5 */

    /* Asset Update */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPAssetUpdate
    {
        public uint MsgSize;
        public uint Code;
    }  /* #define RSCP_ASSET_UPDATE 6 */

    /* Asset Delete */
    /* #define RSCP_ASSET_DELETE 7	uint AssetID; */

    /* Redraw */
    /* #define RSCP_REDRAW 8 */

    /* Menu Button Set */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSetMenuButton
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// The four single bytes fill offsets 8 to 11 exactly, so WFactor lands at 12 and AltColor
        /// at 16 with no padding.
        /// </summary>
        public byte Index;
        public byte Function;
        public byte Enabled;
        public byte Selected;
        public uint WFactor;
        public uint AltColor;
    }  /* #define RSCP_MENU_BUTTON_SET 9 */

    /* Click */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPClick
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// ID sits at offset 8 and ButtonFunction at 12.
        /// </summary>
        public uint ID;
        public uint ButtonFunction;
    }

    /* Site Click */
    /* #define RSCP_SITE_CLICK 10 */

    /* Menu Button Click */
    /* #define RSCP_MENU_BUTTON_CLICK 11 */

    /* Asset Top Click */
    /* #define RSCP_ASSET_TOP_CLICK 12 */

    /* Asset Map Click */
    /* #define RSCP_ASSET_MAP_CLICK 13 */

    /* Asset RX Click */
    /* #define RSCP_ASSET_RX_CLICK 14 */

    /* Net Update */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPNetUpdate
    {
        public uint MsgSize;
        public uint Code;
    }  /* #define RSCP_NET_UPDATE 15 */

    /* Net Delete */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPNetDelete
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// NetID sits at offset 8, after the header.
        /// </summary>
        public uint NetID;
    }  /* #define RSCP_NET_DELETE 16 */

    /* RSCP_SET_OPERATION_FLAGS */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSetOperationFlags
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Flags sits at offset 8 and RequiredRights at 12, both plain uints.
        /// </summary>
        public uint Flags;
        public uint RequiredRights;
    };

    /* RSCP_ASSET_TOP_UP */
    /* #define RSCP_ASSET_TOP_UP 18 */

    /* RSCP_ASSET_RX_UP */
    /* #define RSCP_ASSET_RX_UP 19 */

    /* RSCP_ASSET_MAP_UP */
    /* #define RSCP_ASSET_MAP_UP 20 */

    /* RSCP_ASSET_NET_UP */
    /* #define RSCP_ASSET_NET_UP 21 */

    /* RSCP_ASSET_NET_CLICK */
    /* #define RSCP_ASSET_NET_CLICK 22 */

    /* RSCP_NET_CENTER_CLICK */
    /* #define RSCP_NET_CENTER_CLICK 23 */

    /* RSCP_NET_CENTER_UP */
    /* #define RSCP_NET_CENTER_UP 24 */

    /* RSCP_SERVER_DISCONNECT */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPServerDisconnect
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// SiteID is a uint here but a ushort in TRSCPSiteConnected and TRSCPPortAuthData, so
        /// copying it into those structs needs an explicit narrowing cast.
        /// </summary>
        public uint SiteID;
    } /* #define RSCP_SERVER_DISCONNECT 25 */

    /* RSCP_MENU_UPDATE */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPMenuUpdate
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Title1 and Title2 are inline 128-byte arrays at offsets 8 and 136. Neither is a string,
        /// so CharSet.Unicode does not affect them, and the bytes keep whatever encoding the caller
        /// writes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] Title1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] Title2;
        /// <summary>
        /// Flags sits at 264, NumItems at 266 and MenuSeq at 268, giving 272 bytes of fields.
        /// </summary>
        public ushort Flags;
        public ushort NumItems;
        public uint MenuSeq;
    } /* #define RSCP_MENU_UPDATE 26 */

    /* RSCP_MENU_ACTION */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPMenuAction
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// With Pack 4, the byte MenuActionType at 8 is followed by three padding bytes, so ItemID
        /// starts at 12. MenuSeq sits at 16 and ActionButtonIndex at 20, then one padding byte puts
        /// MenuItemIndex at 22.
        /// </summary>
        public byte MenuActionType;
        public uint ItemID;
        public uint MenuSeq;
        public byte ActionButtonIndex;
        public ushort MenuItemIndex;
    } /* #define RSCP_MENU_ACTION 27 */

    /* RSCP_SHOW_OVERLAY */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPShowOverlay
    {
        public uint MsgSize;
        public uint Code;
        public uint ID;
        /// <summary>
        /// OverlayType, Options and the two-byte Dum2 fill offsets 12 to 15, which keeps
        /// OverlayText aligned at 16.
        /// </summary>
        public byte OverlayType;
        public byte Options;
        public ushort Dum2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] OverlayText;
    } /* #define RSCP_SHOW_OVERLAY 28 */

    /* RSCP_OVERLAY_EXIT */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPOverlayExit
    {
        public uint MsgSize;
        public uint Code;
        public uint ID;
        /// <summary>
        /// Same layout as TRSCPShowOverlay, with ResultCode and Dum1 in place of OverlayType and
        /// Options, so OverlayText again starts at 16.
        /// </summary>
        public byte ResultCode;
        public byte Dum1;
        public ushort Dum2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] OverlayText;
    } /* #define RSCP_OVERLAY_EXIT 29 */

    /* RSCP_SPECIAL_WINDOW_SHOW */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSpecialWindow
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
        public uint LOID;
        public uint SWID;
        public uint ShrinkRatio;
        /// <summary>
        /// Under default marshaling each bool takes four bytes, so these two fill offsets 24 to 31
        /// and Caption begins at 32. Narrowing them to byte would shift Caption, AccessRights and
        /// ShowCH.
        /// </summary>
        public bool GenericRadioControlHead;
        public bool RemoveFromRXNet;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] Caption;
        /// <summary>
        /// AccessRights follows the 256-byte Caption at offset 288, and ShowCH sits at 292.
        /// </summary>
        public uint AccessRights;
        public uint ShowCH;
    } /* #define RSCP_SPECIAL_WINDOW_SHOW 30 */

    /* RSCP_SPECIAL_WINDOW_DATA */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSpecialWindowData
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
        /// <summary>
        /// LOID sits at offset 12, after AssetID at 8.
        /// </summary>
        public uint LOID;
    } /* #define RSCP_SPECIAL_WINDOW_DATA 31 */

    /* RSCP_SPECIAL_WINDOW_OPENED */
    /* #define RSCP_SPECIAL_WINDOW_OPENED 32 */

    /* RSCP_SPECIAL_WINDOW_CLOSED */
    /* #define RSCP_SPECIAL_WINDOW_CLOSED 33 */

    /* RSCP_SPECIAL_WINDOW_CLOSE */
    /* #define RSCP_SPECIAL_WINDOW_CLOSE 34 */

    /* RSCP_SET_ASSET_BITMAP */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSetAssetBitmap
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
        /// <summary>
        /// ImageSize sits at offset 12; the struct itself holds no image bytes.
        /// </summary>
        public uint ImageSize;
    } /* #define RSCP_SET_ASSET_BITMAP 35 */

    /* RSCP_RXLIST_SET */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPRXListSet
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// The two ushorts pack into offsets 8 to 11 with no padding.
        /// </summary>
        public ushort RXListIndex;
        public ushort NumIDs;
    } /* #define RSCP_RXLIST_SET 36 */

    /* RSCP_CHANGE_RX_POS */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPChangeRXPos
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
        public ushort DestinationRXListPos;
        public ushort DestinationRXListIndex;
        /// <summary>
        /// DestinationRXListPos and DestinationRXListIndex fill offsets 12 to 15, and the bool
        /// takes four bytes at 16.
        /// </summary>
        public bool GenericControlMode;
    } /* #define RSCP_CHANGE_RX_POS 37 */

    /* RSCP_MY_ASSET_ID */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPMyAssetID
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
    } /* #define RSCP_MY_ASSET_ID 38 */

    /* RSCP_ALLCALL_CLICK */
    /* #define RSCP_ALLCALL_CLICK 39 */

    /* RSCP_ALLCALL_UP */
    /* #define RSCP_ALLCALL_UP 40 */

    /* RSCP_ALLCALL_POS */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPAllcallPos
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// X and Y are private and no member of this struct exposes them, yet they stay in the
        /// layout at offsets 8 and 12.
        /// </summary>
        private float X;
        private float Y;
    } /* #define RSCP_ALLCALL_POS 41 */

    /* RSCP_CHAT_LINE */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPChatLine
    {
        public uint MsgSize;
        public uint Code;
        public uint SenderID;
        public uint NumMembers;
        /// <summary>
        /// Members is an inline array of 64 uints, 256 bytes at offsets 16 to 271, whatever
        /// NumMembers holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public uint[] Members;
        /// <summary>
        /// Text spans 4096 bytes from offset 272, which puts ShrinkRatio at 4368, NumSMS at 4372
        /// and SMSMembers at 4376, for 4476 bytes of fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public byte[] Text;
        public int ShrinkRatio;
        public uint NumSMS;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] SMSMembers;
    } /* #define RSCP_CHAT_LINE 42 */

    /* RSCP_SET_AUDIO_MODE */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSetAudioMode
    {
        public uint MsgSize;
        public uint Code;
        public uint AudioMode;
    } /* #define RSCP_SET_AUDIO_MODE 43 */

    /* RSCP_SITE_CONNECTED */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 28, Pack = 4)]
    public struct TRSCPSiteConnected
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Seven four-byte slots, with SiteID and Status sharing one as ushorts at 12 and 14, add
        /// up to the declared Size of 28.
        /// </summary>
        public int NumPhysicalPorts;
        public ushort SiteID;
        public ushort Status;
        public int NumPorts;
        public uint userRights;
        public uint userRights2;
    } /* #define RSCP_SITE_CONNECTED 44 */

    /* RSCP_VOLUME_CONTROL */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPVolumeControl
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// NumChannels at 8, the five level bytes at 9 to 13, the five mute bytes at 14 to 18 and
        /// init at 19 pack with no gaps, so RXAssetID aligns at 20.
        /// </summary>
        public byte NumChannels;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] level; //[RC_MAXAUDIOCHANNELS];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] mute; // [RC_MAXAUDIOCHANNELS];
        public byte init;
        public uint RXAssetID;
        /// <summary>
        /// RXName takes 33 bytes at offsets 24 to 56. Padding then aligns CloseWindow to 60, and
        /// ShowMic follows at 64, for 68 bytes of fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] RXName; // [32+1];
        public bool CloseWindow;
        public bool ShowMic;
    }; /* #define RSCP_VOLUME_CONTROL 45 */

    /* RSCP_INSTANT_REPLAY */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPInstantRecall
    {
        public uint MsgSize;
        public uint Code;
        public int Action;
        /// <summary>
        /// Pos is private and four bytes wide at offset 12. Removing it would move MaxMarkers from
        /// 16 to 12 and AssetID from 20 to 16.
        /// </summary>
        private float Pos; // Not used
        public int MaxMarkers;
        public uint AssetID;
    }; /* #define RSCP_INSTANT_REPLAY 46 */

    /* RSCP_LOG_ACTIVITY */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPLogActivity
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// A single 128-byte inline array at offset 8.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] Text; //	RC_CS_WIN_TITLE
    } /* #define RSCP_LOG_ACTIVITY 47 */

    /* RSCP_PROHIBIT_TRANSMIT */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPProhibitTransmit
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// An int here, which marshals in four bytes, the same width as a default-marshaled bool.
        /// </summary>
        public int ProhibitTransmit;
    } /* #define RSCP_PROHIBIT_TRANSMIT 48 */

    /* RSCP_ALERT_SIGNAL */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPAlertSignalList
    {
        public uint MsgSize;
        public uint Code;
        public uint MsgCount;
        /// <summary>
        /// The size is written as 100 times 128, giving 12800 bytes from offset 12, so CloseWindow
        /// falls at 12812.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100 * 128)]
        public byte[] Text;
        public bool CloseWindow;
    } /* #define RSCP_ALERT_SIGNAL List 49 */

    /// <summary>
    /// The trailing comments tag both this struct and TRSCPAlertSignalList with code 49, yet their
    /// layouts differ, so the code alone does not tell which struct a buffer holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPAlertSignalSelection
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Preview at 8 and AlertConfirmed at 12 are four-byte bools, and Text runs from 16, for
        /// 144 bytes of fields.
        /// </summary>
        public bool Preview;
        public bool AlertConfirmed;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] Text;
    }; /* #define RSCP_ALERT_SIGNAL Selection 49 */

    /* RSCP_BANDWIDTH_VALUES */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPBandwidthValues
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Show sits at 8, followed by Max, In and Out at 12, 16 and 20.
        /// </summary>
        public bool Show;
        public int Max;
        public int In;
        public int Out;
    } /* #define RSCP_BANDWIDTH_VALUES 50 */

    /* define RSCP_DISPATCH_MODE 51 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPDispatchMode
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Every field here marshals as four bytes, so offsets step by 4 from MsgType at 8 to
        /// CloseSpecialWindow at 48, for 52 bytes in total.
        /// </summary>
        public int MsgType;
        public uint AssetID;
        public int DispatchMode;
        public bool UnlimitedSelectedAssets;
        public bool ReversedSelection;
        public bool Selected;
        public int VolumeData;
        public int MuteVolume;
        public bool SelectionChanged;
        public bool SetRXVol;
        public bool CloseSpecialWindow;
    }; 

    /* RSCP_PTT */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPPTT
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
        /// <summary>
        /// Down sits at offset 12, after AssetID at 8.
        /// </summary>
        public bool Down;
    } /* #define RSCP_PTT 52 */

    /* RSCP_SELECT_ITEM */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 20, Pack = 4)]
    public struct TRSCPSelectionList
    {
        public uint MsgSize;
        public uint Code;
        public int EventCode;
        public uint ListID;
        /// <summary>
        /// NumItems is a short, so two padding bytes follow it and SelectedItem starts at 20.
        /// CloseWindow at 24 ends the fields at 28.
        /// </summary>
        public short NumItems;
        public uint SelectedItem;
        public bool CloseWindow;
    } /* #define RSCP_SELECT_ITEM 53 */

    /* #define RSCP_SELECT_VIEWMODE 54 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPSelectViewMode
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// MsgType sits at offset 8 and ScreenViewMode at 12.
        /// </summary>
        public int MsgType;
        public uint ScreenViewMode;
    };

    /// <summary>
    /// PortID sits at offset 8 and TransmissionID at 12, after the header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPRecallTransmissionRequest
    {
        public uint MsgSize;
        public uint Code;
        public uint PortID;
        public uint TransmissionID;
    };

    /// <summary>
    /// Only an AssetID, at offset 8, follows the header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPInstantRecallAudio
    {
        public uint MsgSize;
        public uint Code;
        public uint AssetID;
    };

    /* #define RSCP_PAGING_ACTION		55 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPPagingAction
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// ActionCode sits at offset 8 and AssetID at 12.
        /// </summary>
        public int ActionCode;
        public uint AssetID;
    }

    /* #define RSCP_TRANSMISSION_LOG_EVENT 58 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPTransmissionLogEvent
    {
        /// <summary>
        /// Holds only the two header fields, the same layout as TRSCPBasic.
        /// </summary>
        public uint MsgSize;
        public uint Code;
    }

    /* Common header for TRSCPMediaBlock structure */
    /* #define RSCP_MEDIA_BLOCK		57 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 32, Pack = 4)]

    public struct TRSCPMediaBlock
    {
        public uint MsgSize;
        public uint Code;

        /// <summary>
        /// The fields follow the header in four-byte steps: AssetID at 8, RawDataSize at 12,
        /// mediaBlockType at 16, sourceNetId at 20, sourcePort at 24, MediaFlags at 28 and
        /// Timestamp at 32.
        /// </summary>
        public uint AssetID;
        public uint RawDataSize;
        /// <summary>
        /// Stored as a uint while ENumMediaBlockType is int-based, so comparing it with a member
        /// such as VideoH264 needs a cast.
        /// </summary>
        public uint mediaBlockType;
        public uint sourceNetId;
        public uint sourcePort;
        /* Media control flags */
        public uint MediaFlags;
        public uint Timestamp;
    };

    //	CHW Video Event RSCP
    //	RSCP_CHW_VIDEO_EVENT	64
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 16, Pack = 4)]
    public struct TRSCP_CHW_Video_Event
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Four uints exactly fill the declared Size of 16.
        /// </summary>
        public uint AssetID;
        public uint EventCode;
    };

    /* RSCP_CHW_MODULE_MESSAGE	65 */

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPModuleMessage
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Same field layout as TRSCPClientMessage, with SiteID at 8 and ModuleID at 12, so only
        /// the Code value tells the two apart.
        /// </summary>
        public uint SiteID;
        public uint ModuleID;
    }; /* #define RSCP_CHW_MODULE_MESSAGE	65 */

    /* CI Update
    RSCP_CI_UPDATE	66 */

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 12, Pack = 4)]
    public struct TRSCPCIUPdate
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Three uints exactly fill the declared Size of 12.
        /// </summary>
        public uint AssetID;
    };  /* #define RSCP_CI_UPDATE	66 */

    /* Client config update notification. */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 12, Pack = 4)]
    public struct TRSCPClientConfig
    {
        public uint MsgSize;
        public uint Code;
        /// <summary>
        /// Operation sits at offset 8, and the three uints match the declared Size of 12.
        /// </summary>
        public uint Operation;
    }; /* RSCP_CLIENT_CONFIG      80  */

    /* RSCP_CHW_CLIENT_MESSAGE		67 */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPClientMessage
    {
        /// <summary>
        /// Identical layout to TRSCPModuleMessage.
        /// </summary>
        public uint MsgSize;
        public uint Code;
        public uint SiteID;
        public uint ModuleID;
    }; /* RSCP_CHW_CLIENT_MESSAGE		67 */

    /* RSCP_PORT_PERMISSIONS */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 14, Pack = 1)]
    public struct TRSCPPortAuthData
    {
        /// <summary>
        /// Pack 1 removes padding, so NumPorts sits at offset 10 right after the two-byte SiteID
        /// and the fields total the declared 14 bytes. With Pack 4, NumPorts would move to 12.
        /// </summary>
        public uint MsgSize;
        public uint Code;
        public ushort SiteID;
        public uint NumPorts;
    } /* #define RSCP_PORT_PERMISSIONS			70 */

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 16, Pack = 4)]
    public struct TRSCP_AuxCon_Wrapper
    {
        /// <summary>
        /// Four uints match the declared Size of 16, with SiteID at 8 and Status at 12.
        /// </summary>
        public uint MsgSize;
        public uint Code;
        public uint SiteID;
        public uint Status;
    }
    
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 12, Pack = 4)]
    public struct TRSCP_Channel_Ptt
    {
        /// <summary>
        /// Three uints match the declared Size of 12, with NetId at offset 8.
        /// </summary>
        public uint MsgSize;
        public uint Code;
        public uint NetId;
    }

    /// <summary>
    /// Has no MsgSize or Code header, so its offsets start at 0: Name at 0, Value at 64, ItemID at
    /// 128, Flags at 132, ActionButtonType at 134 and Dum at 135, for 136 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 4)]
    public struct TRSCPMenuItem
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] Value;
        public uint ItemID;
        public ushort Flags;
        public byte ActionButtonType;
        public byte Dum;
    };

    /// <summary>
    /// Has no StructLayout attribute, but C# gives structs sequential layout by default, so the
    /// single uint sits at offset 0.
    /// </summary>
    public struct TRSCP_AssetName
    {
        public uint assetID;
    }

    /* Legacy net member structure */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 8, Pack = 2)]
    public struct TLegacyNetMember
    {
        /// <summary>
        /// With Pack 2, Type and Priority take offsets 0 and 2 and ID starts at 4, matching the
        /// declared Size of 8.
        /// </summary>
        public ushort Type;      /* net type */
        public ushort Priority;
        public uint ID;
    }

    /* Legacy Client Net */
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 140, Pack = 4)]
    public struct TRCNet
    {
        /// <summary>
        /// Has no header. ID sits at 0, the bytes Type and ChangedFlag at 4 and 5, then two padding
        /// bytes put PrivateID at 8, with Dum at 12.
        /// </summary>
        public uint ID;
        public byte Type;
        public byte ChangedFlag;
        public uint PrivateID;
        public byte Dum;

        /// <summary>
        /// A byte array needs no alignment, so Name starts right after Dum at 13 and runs 128
        /// bytes, written as 64 times 2, with NumMembers following at 141.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64 * 2)]
        public byte[] Name;
        public byte NumMembers;
    }
}
