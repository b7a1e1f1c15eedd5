using System.Collections.Generic;

using BradaVan.RIOS.CHWCommon;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Implicit values follow declaration order; RCST_NONE sits between real states, so range
    /// checks on the order would include it.
    /// </summary>
    public enum TRCState
    {
        RCST_TALK,
        RCST_MOVE,
        RCST_CONFIG,
        RCST_BUILD_TALKGROUP,
        RCST_BUILD_DISPATCH,
        RCST_SELECT_PRIVATE,
        RCST_SELECT_RX,
        RCST_SELECT_RECORD,
        RCST_SELECT_BREAK,
        RCST_SELECT_LATCHED_FOR_DISPATCH,
        RCST_SELECT_SPECIAL,
        RCST_SELECT_CHAT,
        RCST_INSTANT_RECALL,
        RCST_CONFIG_X_ONLY,
        RCST_LOG_ACTIVITY,
        RCST_SELECT_ALERT_SIGNAL,
        RCST_SET_RX_VOLUME,     //! Select assets moving to sliders or not.
        RCST_CONFIG_SITE,       // Added for RIOS 5.0 Multisite management by select other site.
        RCST_SELECT_FILE_TRANSFER,
        RCST_PAGING_SELECT,     // Added for RIOS 5.6 Paging application.
        RCST_DISPATCH_SELECT,
        RCST_PAGING_CONFIG,
        RCST_SELECT_CHAT2,       // Multi purpose chat. From Talkgroup or other nets and created on the fly.
        RCST_DISPATCH_SEND,
        RCST_NONE,             // Actually not a state but just to be recognized as state value.
        RCST_VIDEO,             // For use in video subscreen
        RCST_CAMERA
    };

    /// <summary>
    /// Holds strings and bools, so this struct is not a fixed binary layout; the field order here
    /// does not fix a wire size.
    /// </summary>
    public struct TRCAsset
    {
        /* required by physical server for control head behavior */
        public uint ID;
        public byte Movable;
        public byte Foreign;
        public byte IconType;
        public byte Recording;
        public byte SignalStrength;
        public byte SRStatus;
        public byte Selected;
        public bool Used;
        public byte Secure;
        public byte AlertState;
        public byte ValidLicense;
        public byte Disconnected;
        public byte AssetInUse;
        public bool LatchedForDispatch;
        public byte RXSelected;
        public byte RXMode;
        public byte FullDuplex;
        public byte MyAsset;
        public uint PrivateID;
        public uint TextureID;
        public uint ShrinkRatio;
        public byte ControlHeadType;
        public byte VisibleOnClient;
        public string Name;
        public uint VID; //Virtual ID
        /// <summary>
        /// Per this note, a zero volume is sent with the top bit set, so 0 goes out as 0x80.
        /// </summary>
        public byte RXVolume; //If this value is 0, setting to 0 does not work. Add MSB 1
        public byte RXMute;
        public byte RemoteMonitoring; //Added in physical server 4.6.2.
        public byte AssetUnlocked;

        public uint FlashExpireTick; //! Added for RIOS Client in 5.0.01.
        public ushort Dummy;

        /* added to support physical server external include file */
        public bool IsRelayPort;
        public bool RelayState; /* TRUE if on, FALSE if off */
        /* Added to support applet launching */
        public string AppName;
        public string AppParam;
        public bool useLauncher; //If this this TRUE, launcher calls parser.exe to start the applet
        public bool SiteConnected; // Used for <--- asset that connected to site duing logon.
    };

    /// <summary>
    /// NumMembers is one byte, so it can hold at most 255 even though Members is an unbounded list.
    /// </summary>
    public struct TRCNet
    {
        public uint ID;
        public byte Type;
        public byte ChangedFlag;        // Incoming net changed flag.
        public uint PrivateID;
        public byte Dum;
        public string Name;
        public byte NumMembers;
        public List<TNetMember> Members;
    }

}
