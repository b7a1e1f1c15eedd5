/*
 * Wraps one RIOS site record as a bindable view model for the WPF site list, and drives a
 * RIOSSiteClient connection and license provisioning for that site. Setting Site stores a protobuf
 * copy of the record, and most properties read and write straight through that copy, raising
 * PropertyChanged so bindings refresh. InitSiteClient must run before Connect,
 * HookRIOSClientEvents, Disconnect and the provisioning commands can reach the network client.
 * Provisioning commands build a SiteSystemProfile, serialize it behind an 8-byte header and send
 * it over SiteClient.BSCIC. BSCI_NotLicensed unpacks a reply in the same layout back into the
 * license properties.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BradaVan.Common.Visual.MVVM;
using BradaVan.Global.Tools;
using BradaVan.Global.TCPIP;
using bradavan.rios.config;
using BradaVan.RIOS.CHWCommon.BSCI;
using ProtoBuf;
using System.Runtime.InteropServices;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Base for site entries; derived classes may override command setup, client creation, event
    /// hooking and connection handling.
    /// </summary>
    public abstract class SiteClientBase : INotifyPropertyChanged, IComparable< SiteClientBase>
    {
        public bool disableUpdate { get; set; }
        public static SiteSortMode SortMode { get; set; }
        /// <summary>
        /// Log source tag passed to Log.WriteException when Connect catches a missing-certificate
        /// error.
        /// </summary>
        protected string ls = "SiteClientEntry";
        /// <summary>
        /// Orders entries by the shared SortMode, so changing it affects every sort at once; other
        /// must be non-null, and name ordering uses string.CompareTo, which is culture-sensitive.
        /// </summary>
        public int CompareTo(SiteClientBase other)
        {
            switch (SortMode)
            {
                case SiteSortMode.Sort_By_SiteID: return SiteID.CompareTo(other.SiteID);
                case SiteSortMode.Sort_By_SiteName: return SiteName.CompareTo(other.SiteName);
                default: return SiteName.CompareTo(other.SiteName); 
            }
        }

        public FeatureSet LicensedFeatures { get; set; }
        /// <summary>
        /// Falls back to a placeholder title while no site record is set, so the title binding
        /// never reads a null Site.
        /// </summary>
        public string SiteUITitle { get { if (Site == null) return "RIOS Site: (empty)"; return $"RIOS Site: {Site.siteName} ({Site.siteID} ) -";} }
        public Visibility mShowLicTabs = Visibility.Collapsed;
        public Visibility ShowLicTabs {
            get => mShowLicTabs;
            set {
                mShowLicTabs = value;
            }
        }
        /// <summary>
        /// The upper-case names are aliases: GLOBAL_MODE equals Color_GlobalConfig (0) and
        /// COLOR_SCHEME_LIGHT equals Color_ClientSites (1).
        /// </summary>
        public enum ColorSchemeMode
        {
            Color_GlobalConfig,
            Color_ClientSites,
            GLOBAL_MODE = Color_GlobalConfig,
            COLOR_SCHEME_LIGHT = Color_ClientSites
        };
        /// <summary>
        /// BY_SITENAME is an alias of Sort_By_SiteName (1), and any value other than Sort_By_SiteID
        /// sorts by name.
        /// </summary>
        public enum SiteSortMode
        {
            Sort_By_SiteID,
            Sort_By_SiteName,
            BY_SITENAME = Sort_By_SiteName
        };
        public ColorSchemeMode ColorScheme;
        public SiteColorPalette SCP = new SiteColorPalette();

        /// <summary>
        /// Created once per entry and copied onto the network client in InitSiteClient.
        /// </summary>
        public Guid ClientGuid = Guid.NewGuid();

        public bool NotLicensed { get; set; }
        public string SystemID { get; set; }
        public string LicenseKey { get; set; }
        public string LicenseKey2 { get; set; }

        SiteSystemProfile mSSP;
        /// <summary>
        /// The setter copies System_Lic, System_Lic2, System_Id and Features from the new profile
        /// into the separate license properties; it reads them back through SSP after mSSP is
        /// assigned, so they come from the new value.
        /// </summary>
        public SiteSystemProfile SSP
        {
            get => mSSP;
            set
            {
                mSSP = value; LicenseKey = SSP.System_Lic;LicenseKey2 = SSP.System_Lic2;
                OnPropertyChanged("SSP");
                OnPropertyChanged("LicenseKey");
                SystemID = SSP.System_Id;
                LicensedFeatures = SSP.Features;
                OnPropertyChanged("LicensedFeatures");
            }
        }
        public bool EditableLic { get;  set; }
        /// <summary>
        /// Black while the license is editable, dark gray otherwise, so the license field looks
        /// disabled.
        /// </summary>
        public SolidColorBrush LicTextColor {
            get {
                if (EditableLic) return Brushes.Black;
                else return Brushes.DarkGray;
            }
        }
        public GUIAction LoopbackOverrideCommand { get; protected set; }
        public GUIAction GetSidCommand { get; protected set; }
        public GUIAction SetLicCommand { get; protected set; }
        public GUIAction UploadSSPCommand { get; protected set; }

        int mActiveSSLModePicker;
        /// <summary>
        /// Reads back from ActiveSSLMode rather than the stored picker value; only 1 turns SSL on,
        /// so setting 2 turns it off and reads back as 0.
        /// </summary>
        public int ActiveSSLModePicker
        {
            get
            {
                if (ActiveSSLMode) return 1;
                else return 0;
            }
            set
            {
                mActiveSSLModePicker = value;
                if (value == 1) ActiveSSLMode = true;
                else ActiveSSLMode = false;
            }
        }

        int mErrCode;
        string mErrMsg = "";
        /// <summary>
        /// Binds each UI command to its action and enable check; license commands can run only
        /// while connected, and setting a license also needs a non-empty LicenseKey.
        /// </summary>
        protected virtual void InitCommands()
        {
           
                LoopbackOverrideCommand = new GUIAction((param) =>
                {
                     LoopbackOverrideSite();
                }, (param) =>
                {
                    return true;
                }, "Loopback", "");

                GetSidCommand = new GUIAction((param) =>
                {
                    RequestSystemID();
                }, (param) =>
                {
                    return CanManageLic();
                }, " Get System ID ", "");

                SetLicCommand = new GUIAction((param) =>
                {
                    SetSystemLicence();
                }, (param) =>
                {
                    return CanSetLicenseKey();
                }, " Set License ", "");

                UploadSSPCommand = new GUIAction((param) =>
                {
                    UploadSSP();
                }, (param) =>
                {
                    return CanManageLic();
                }, " Set License ", "");
            
        }
        /// <summary>
        /// Builds the network client from the current site copy and passes on this entry's
        /// ClientGuid; this must happen before any connect, hook or send call.
        /// </summary>
        public virtual void InitSiteClient(SiteCertProvider.CertStorageMode CSMode)
        {
            SiteClient = new RIOSSiteClient(Site, CSMode, ApplicationType);
            SiteClient.ClientGuid = ClientGuid;
            Site.isLogonSite = IsPrimary;
        }

        private bool CanManageLic()
        {
            return IsConnected;
        }

        private bool CanSetLicenseKey()
        {
            return (IsConnected && !string.IsNullOrEmpty(LicenseKey));
        }

        /// <summary>
        /// Sends the current SystemID and LicenseKey as a set-system-profile request; like the
        /// other requests, it marks the entry as not licensed until a reply updates NotLicensed.
        /// </summary>
        void UploadSSP()
        {
            Console.WriteLine("Upload SSP");
            SiteSystemProfile SSP = new SiteSystemProfile();
            NotLicensed = true;
            SSP.SystemCmd = ManageCommand.SM_SetSystemProfile;
            SSP.System_Id = SystemID;
            SSP.System_Lic = LicenseKey;
            SendProvisionRequest(SSP);
        }

        /// <summary>
        /// Sends a license-only request with zero AI ports.
        /// </summary>
        void SetSystemLicence()
        {
            Console.WriteLine("Set License");
            SiteSystemProfile SSP = new SiteSystemProfile();
            NotLicensed = true;
            SSP.SystemCmd = ManageCommand.SM_SetLicenseOnly;
            SSP.System_Id = SystemID;
            SSP.System_Lic = LicenseKey;
            SSP.NumAIPorts = 0;
            SendProvisionRequest(SSP);
        }

        /// <summary>
        /// Asks the site for its system profile; the reply arrives through BSCI_NotLicensed.
        /// </summary>
        void RequestSystemID()
        {
            Console.WriteLine("Request System ID");
            SiteSystemProfile SSP = new SiteSystemProfile();
            NotLicensed = true;
            SSP.SystemCmd = ManageCommand.SM_GetSystemProfile;
            SSP.System_Id = SystemID;
            SSP.System_Lic = LicenseKey;
            SSP.NumAIPorts = 0;
            SendProvisionRequest(SSP);
        }
        /// <summary>
        /// Frame layout: 8 header bytes, then the protobuf body; a 20-byte body gives a 28-byte
        /// buffer with MsgSize 28.
        /// </summary>
        private void SendProvisionRequest(SiteSystemProfile SSP)
        {
            MemoryStream ms = new MemoryStream();
            ProtoBuf.Serializer.Serialize(ms, SSP);
            Byte[] PBBuf = ms.ToArray();
            Byte[] buffer = new byte[8 + PBBuf.Length];
            TBSCI_NotLicensed notlic;
            notlic.Code = 67;
            notlic.MsgSize = buffer.Length;
            // The header struct is written at offset 0 and the body is copied to offset 8, which
            // is the offset BSCI_NotLicensed reads from.
            MarshalUtils.StructureToByteArray(notlic, buffer, 0);
            Buffer.BlockCopy(PBBuf, 0, buffer, 8, PBBuf.Length);

            // With no client or no BSCIC connection the frame is built and dropped without any
            // error.
            if(SiteClient != null && SiteClient.BSCIC != null)
            {
                SiteClient.BSCIC.Send(buffer);
            }
        }
        /// <summary>
        /// Skips the 8-byte header and deserializes the rest; assigning SSP already refreshes the
        /// license fields through its setter, and NotLicensed is then set from Lic_Valid.
        /// </summary>
        protected virtual void BSCI_NotLicensed(byte[] buffer)
        {
            MemoryStream ms = new MemoryStream(buffer, 8, buffer.Length - 8);

            SSP = ProtoBuf.Serializer.Deserialize<SiteSystemProfile>(ms);

            NotLicensed = !SSP.Lic_Valid;
            LicenseKey = SSP.System_Lic;
            SystemID = SSP.System_Id;
            LicensedFeatures = SSP.Features;

        }
        /// <summary>
        /// Returns true when it handled the click itself, so LoopbackOverrideSite skips its normal
        /// toggle. It works in two steps: an override of three asterisks is cleared and starts
        /// pass-entry mode. On the next click the override text is compared with a string that
        /// changes each day; a match turns on BradavanMode and shows the license tabs, and a
        /// mismatch just leaves pass-entry mode.
        /// </summary>
        bool CheckBradavan()
        {
            if (IPOverride == "***")
            {
                // Writes the site record directly and then raises IPOverride by hand, because the
                // property setter is not used here.
                Site.IPOverride = "";
                PassEntryMode = true;
                OnPropertyChanged("IPOverride");
                return true;
            }
            if (PassEntryMode)
            {
                string Pass = $"bradavan{DateTime.Now.Day}";
                if (Pass.CompareTo(Site.IPOverride) == 0)
                {
                    BradavanMode = true;
                    ShowLicTabs = Visibility.Visible;
                    OnPropertyChanged("ShowLicTabs");
                    Site.IPOverride = "";
                    OnPropertyChanged("IPOverride");
                    return true;
                }
                else
                {
                    PassEntryMode = false;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Toggles the IP override between empty and loopback and keeps the button caption in step;
        /// a null override is not equal to the empty string, so it takes the else branch and is
        /// cleared.
        /// </summary>
        void LoopbackOverrideSite()
        {
            if (CheckBradavan()) return;

            if (IPOverride=="")
            {
                LoopbackOverrideCommand.Text = "Clear";
                IPOverride = "127.0.0.1";
            }
            else
            {
                IPOverride = "";
                LoopbackOverrideCommand.Text = "Loopback";
            }

        }

        /// <summary>
        /// The site record goes through the Site setter, so the entry keeps its own protobuf copy
        /// rather than the caller's object.
        /// </summary>
        public SiteClientBase(RIOSLiteSite rs, BSCI_Application_Type at)
        {
            Site = rs;
            ApplicationType = at;
            BradavanMode = false;
        }

        /// <summary>
        /// Subscribes the given handler object to the client's connection, ID, logon error and
        /// message events; SiteClient and BSCIC must already exist, and each call adds another
        /// subscription.
        /// </summary>
        public virtual void HookRIOSClientEvents(SiteClientEventInterface sciface)
        {

            SiteClient.BSCIC.SiteConnectedEvent += sciface.SiteClient_SiteConnectedEvent;
            SiteClient.OnMyAssetIDChanged += sciface.SiteClient_OnMyAssetIDChanged;
            SiteClient.OnSiteIDChanged += sciface.SiteClient_OnSiteIDChanged;
            SiteClient.OnShowLogonError += sciface.SiteClient_ShowLogonError;
            SiteClient.BSCIC.OnBSCIMessageReceived += sciface.SiteClient_OnSiteMessageReceived;
            SiteClient.BSCIC.OnModuleMessageReceived += sciface.SiteClient_OnSiteModuleMessageReceived;

        }
        public string ErrorMessage
        {
            get { return mErrMsg; }
            set
            {
                mErrMsg = value; OnPropertyChanged("ErrorMessage");
            }
        }
        public int ErrorCode
        {
            get { return mErrCode; }
            set { mErrCode = value; OnPropertyChanged("ErrorCode"); }
        }
        public virtual event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// True only when the stored site's VPNType is exactly "SSL"; a missing site counts as
        /// plain TCP.
        /// </summary>
        public bool SSLMode
        {
            get
            {
                if (Site == null) return false;
                if (Site.VPNType == "SSL") return true;
                return false;
            }
        }
        public BSCI_Application_Type ApplicationType { get; set; }

        public RIOSSiteClient SiteClient;
        protected string m_statusText;
        protected int m_statusImage;
        public string StatusText {
            get {
                return m_statusText;
                }
            set {
                m_statusText = value; OnPropertyChanged("StatusText");
            }
        }
        /// <summary>
        /// Always reads as null; a set only raises a change notification.
        /// </summary>
        public ImageBrush StatusImage {
            get {
                return null;
                }
            set {
                OnPropertyChanged("StatusText");
             }
        }
        RIOSLiteSite m_site;
        /// <summary>
        /// The setter round-trips the value through protobuf to make a separate copy, hands that
        /// copy to any existing client, and resets StatusText from the SSL setting.
        /// </summary>
        public RIOSLiteSite Site {
            get {
                return m_site;
             }
            set {
                var ms = new MemoryStream();
                ProtoBuf.Serializer.Serialize(ms, value);
                ms.Seek(0, SeekOrigin.Begin);
                m_site = ProtoBuf.Serializer.Deserialize<RIOSLiteSite>(ms);

                Console.WriteLine($"!**! Setting pb-site for SiteClientBase {m_site.siteID} - Primary: {m_site.isLogonSite}");

               if (SiteClient != null) SiteClient.Site = m_site;
               OnPropertyChanged("Site");

               if (SSLMode) StatusText = "SSL/TLSv12";
                else StatusText = "Plain TCP/IP";
                OnPropertyChanged("SSLModeString");
                OnPropertyChanged("StatusText");
            }
        }

        public SolidColorBrush SiteColorBrush
        {
            // Uses Site.Color as an index into the palette's brush list.
            get { return  SCP.SiteBrush[(int)Site.Color]; }
        }

        protected int m_version;
        public int VersionNumber {
            get {
                return m_version;
             }
            set {
                m_version = value; OnPropertyChanged("Version");
            }
        }
        /// <summary>
        /// Prefixes the stored number with major version 3, so VersionNumber 7 shows as "3.7"; the
        /// VersionNumber setter raises the change for this property.
        /// </summary>
        public string Version {
            get
            {
                return string.Format("3.{0}", m_version);
            }
        }
        bool mActiveSSLMode;
        /// <summary>
        /// Pushes the choice to the live client first, when there is one, then raises change
        /// notices for the flag and its display string.
        /// </summary>
        public bool ActiveSSLMode
        {
            get
            {
                return mActiveSSLMode;
            }
            set
            {
                if (SiteClient != null) SiteClient.SSLMode = value;
                mActiveSSLMode = value;
                OnPropertyChanged("ActiveSSLMode");
                OnPropertyChanged("ActiveSSLModeString");
            }
        }
        public string ActiveSSLModeString
        {
            get
            {
                if (this.ActiveSSLMode) return "SSL/TLSv12";
                else return "Plain TCP/IP";
            }
        }
        public string SSLModeString
        {
            get
            {
                if (SSLMode) return "SSL/TLSv12";
                else return "Plain TCP/IP";
            }
        }
        /// <summary>
        /// Unlike IsPrimary, these set the flags without raising change notices or the OnSetPrimary
        /// and OnSetActive events.
        /// </summary>
        public void setPrimaryValue(bool val)
        {
            if (Site != null)
            {
                Site.isLogonSite = val;
            }
        }
        public void setActiveValue(bool val)
        {
            if (Site != null)
            {
                Site.isActive = val;
            }
        }
        public bool IsNew { get; set; }
        /// <summary>
        /// Setting true also makes the site active, which raises the active notices and OnSetActive
        /// before OnSetPrimary fires; setting false leaves IsActive unchanged.
        /// </summary>
        public bool IsPrimary
        {
            get {
                return this.Site.isLogonSite;
                }
            set {
                this.m_site.isLogonSite = value; if (value) IsActive = true;
                OnPropertyChanged("IsPrimary"); OnPropertyChanged("SiteFontWeight"); OnPropertyChanged("StatusColor");
                if (OnSetPrimary != null) OnSetPrimary(this);
            }
        }

        public bool IsActive
        {
            get
            {
                return this.Site.isActive;
            }
            set
            {
                this.Site.isActive = value;
                OnPropertyChanged("IsActive"); OnPropertyChanged("SiteFontWeight"); OnPropertyChanged("StatusColor");
                if (OnSetActive != null) OnSetActive(this);
            }
        }
        bool mSaveIsPrimary;
        bool mSaveIsActive;
        /// <summary>
        /// Snapshot for a later RestoreSiteProps, for example when an edit is cancelled.
        /// </summary>
        public void SaveSiteProps()
        {
            mSaveIsPrimary = IsPrimary;
            mSaveIsActive = IsActive;
        }
        /// <summary>
        /// Restores through the property setters, so events fire; restoring primary as true makes
        /// the site active first, and then the saved IsActive value is applied.
        /// </summary>
        public void RestoreSiteProps()
        {
            IsPrimary = mSaveIsPrimary;
            IsActive = mSaveIsActive;
        }

        public bool IsConnected
        {
            get
            {
                if (SiteClient == null) return false;
                else return SiteClient.IsConnected;
            }
        }
        /// <summary>
        /// Unpacks Site.Color as 0xRRGGBB, so 0x336699 gives red 51, green 102 and blue 153.
        /// </summary>
        public SolidColorBrush SiteRGBColor
        {
            get
            {
                return new SolidColorBrush(
                          Color.FromRgb(
                              (byte)((Site.Color & 0xff0000) >> 16),
                              (byte)((Site.Color & 0x00ff00) >> 8),
                              (byte)(Site.Color & 0xff)
                          ));
            }
        }
        public uint SiteID
        {
            get { return this.Site.siteID; }
            set { this.Site.siteID = value; OnPropertyChanged("SiteID"); }
        }

        public string SiteName
        {
            get
            {
                return this.Site.siteName;
            }
            set
            {
                this.Site.siteName = value; OnPropertyChanged("SiteName");
            }
        }
        public string IPAddress
        {
            get { return this.Site.siteIP; }
            set { this.Site.siteIP = value; OnPropertyChanged("IPAddress"); }
        }

        public uint SitePort
        {
            get { return this.Site.sitePort; }
            set { this.Site.sitePort = value; OnPropertyChanged("SitePort"); }
        }
        public uint SiteColor
        {
            get { return this.Site.Color; }
            set { this.Site.Color = value; OnPropertyChanged("Color"); }
        }

        public bool BradavanMode { get; set; }
        public bool PassEntryMode { get; set; }
        public string IPOverride
        {
            get
            {
                return this.Site.IPOverride;
            }
            set { this.Site.IPOverride = value; OnPropertyChanged("IPOverride"); }
        }

        int mSSLModePicker;
        /// <summary>
        /// Only 1 sets VPNType to "SSL"; any other value clears it, and reads come from VPNType
        /// rather than the stored picker value.
        /// </summary>
        public int SSLModePicker
        {
            get
            {
                if (Site.VPNType == "SSL") return 1;
                else return 0;
            }
            set
            {
                mSSLModePicker = value;
                if (value == 1) Site.VPNType = "SSL";
                else Site.VPNType = "";
            }
        }
        string mSiteNameCheck = "";
        public string SiteNameCheck { get => mSiteNameCheck; set {
                mSiteNameCheck = value;OnPropertyChanged("SiteNameCheck");
            } }
        string mIPAddressCheck = "";
        public string IPAddressCheck {
            get => mIPAddressCheck;
            set {
                mIPAddressCheck = value; OnPropertyChanged("IPAddressCheck");
            }
        }
        string mIPOverrideCheck = "";

        public string IPOverrideCheck
        {
            get => mIPOverrideCheck;
            set
            {
                mIPOverrideCheck = value; OnPropertyChanged("IPOverrideCheck");
            }
        }
        public bool IsAdminMode { get; set; }
        /// <summary>
        /// Shown when not in admin mode and hidden, with its space kept, in admin mode.
        /// </summary>
        public Visibility IPOverrideVisibility
        {
            get
            {
                if (!IsAdminMode) return Visibility.Visible;
                else return Visibility.Hidden;
            }
        }
        public bool SiteInfoEditable
        {
            get
            {
                return !SiteNameReadOnly;
                
            }
        }
        public bool SiteNameReadOnly { get; set; }

        public Guid ConfigGUID
        {
            get; set;
        }
        ClientConnectionState mConSt;
        public ClientConnectionState ConnectionStatus { get => mConSt; set { mConSt = value; OnPropertyChanged("ConnectionStatus"); } }
        /// <summary>
        /// Font weight and colour follow the primary and active flags; the IsPrimary and IsActive
        /// setters raise both so the list restyles.
        /// </summary>
        public virtual FontWeight SiteFontWeight { get { if (IsPrimary) return FontWeights.ExtraBold; else return FontWeights.Normal; } }
        public virtual SolidColorBrush StatusColor { get { if (IsPrimary) return Brushes.Green; else if (IsActive) return Brushes.Black; else return Brushes.Gray; } }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public delegate void DOnPrimaryLogonAnswer(SiteClientBase sce);
        public delegate void DlgOnSiteIDChanged(SiteClientBase sce, TBSCI_LogonAns ans);

        public virtual event DlgOnSetPrimary OnSetPrimary;
        public virtual event DlgOnSetActive OnSetActive;
        public delegate void DlgOnSetActive(SiteClientBase sce);
        public delegate void DlgOnSetPrimary(SiteClientBase sce);

        #region Public Properties
        // Needed for Object dump
        public override string ToString()
        {
            if (Site == null) return "SiteClientEntry without Site Info";
            
            return $"SiteClientEntry [ ID={Site.siteID}  IP={Site.siteIP} Port={Site.sitePort} SSLMode={Site.VPNType} Username:{Site.clientName} ] SiteName= {Site.siteName}";
        }

        /// <summary>
        /// Turns an optional WPF window into a native handle for the authentication dialog; with no
        /// window, a default HandleRef is passed on.
        /// </summary>
        public virtual void Connect(string LogonUsername , string LogonPassword , Window authOwner)
        {
            var authOwnerHandle = new HandleRef();
            if (authOwner != null)
            {
                IntPtr owner = new System.Windows.Interop.WindowInteropHelper(authOwner).Handle;
                authOwnerHandle = new HandleRef(authOwner, owner);
            }

            Connect(LogonUsername, LogonPassword, authOwnerHandle);
        }
        /// <summary>
        /// Clears the config id and error state and stores the credentials on the site copy before
        /// connecting. Only a missing client certificate is caught, and a message box is shown for
        /// it only on the primary site; other exceptions reach the caller.
        /// </summary>
        public virtual void Connect(string LogonUsername , string LogonPassword ,HandleRef authOwner)
        {
            
            try
            {
                ConfigGUID = Guid.Empty;
                ErrorCode = 0;
                ErrorMessage = "";
                Site.clientName = LogonUsername;
                Site.riosPin = LogonPassword;
                SiteClient.Connect(LogonUsername, LogonPassword ,authOwner);
            }
            catch (BSCIClient.MissingCertException EX)
            {
                Log.WriteException(ls, EX);

                if (this.IsPrimary )
                    MessageBox.Show("Missing Client Certificate");
            }
        }
        /// <summary>
        /// Marshals the struct to bytes and sends it with its length and message code; when not
        /// connected it only logs, and any exception, including one from a null SiteClient, is
        /// caught and logged.
        /// </summary>
        public void SendBSCIMessage(Object bmsg, BSCI_MESSAGE_CODES code)
        {
            try
            {
                if (SiteClient.IsConnected)
                {
                    Byte[] msgBuf = MarshalUtils.StructureToByteArray(bmsg);
                    SiteClient.BSCIC.Send(msgBuf, msgBuf.Length, code);
                }
                else
                {
                    Console.WriteLine($"SendModuleMessage() Site is Not Connected ID: {Site.siteID} State: {ConnectionStatus}");
                }
            }
            catch (Exception E)
            {
                Console.WriteLine(" SendModuleMessage() Exception: " + E.ToString());
            }

        }
        /// <summary>
        /// Clears ConfigGUID even when there is no client to disconnect.
        /// </summary>
        public virtual void Disconnect()
        {
            ConfigGUID = Guid.Empty;
            if (SiteClient != null) SiteClient.Disconnect();
            else Console.WriteLine("Disconnect while SiteClient is null ");
        }
        #endregion
    }
}
