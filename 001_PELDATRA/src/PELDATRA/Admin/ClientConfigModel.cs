	/*
	 * Backs the client configuration window as its view model. The model holds a private protobuf
	 * deep copy of a RIOSClientCFG and exposes bindable properties that read and write into that
	 * copy. LoadCFG or ConfigureClient supplies data, and ShowConfig refreshes the audio device
	 * lookups and shows one shared window. ApplyChanges validates the edits and then hands them
	 * on: in client mode it serializes them to native RiosScreen calls, and in server mode it
	 * raises OnCCMApplyChange. The four audio index properties point into device lists rebuilt
	 * from an AudioDeviceMonitor, and the conflict getters read those indexes to set colours and
	 * messages.
	 */
	using System;
	using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using PELDATRA.Admin;
using NAudio.CoreAudioApi;
using Newtonsoft.Json;
using BradaVan.Global;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHW.Audio;
using BradaVan.RIOS.CHW.Mail;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Utilities;
using BradaVan.Common.Visual.MVVM;
using bradavan.rios.config;

	namespace PELDATRA.Admin
	{


	    public class ClientConfigModel : INotifyPropertyChanged
	    {
	        /// <summary>
	        /// The single open configuration window, or null when none is shown. ShowConfig creates
	        /// it only when this is null. ConfigClosed, CancelChanges and SaveClientCFG reset it,
	        /// so the next ShowConfig builds a fresh window.
	        /// </summary>
	        private Window_RIOSClientConfig _config;
	        /// <summary>
	        /// Supplies the device lists copied into CaptureDevices and RenderDevices and resolves
	        /// stored device names to list positions. It is created in the constructor but raises
	        /// no events here until StartAudioDeviceMonitor subscribes and starts it.
	        /// </summary>
	        private AudioDeviceMonitor ADM;
	        /// <summary>
	        /// Property names are passed as plain strings, so renaming a bound property means
	        /// updating every literal passed here by hand.
	        /// </summary>
	        protected virtual void OnPropertyChanged(string propertyName)
	        {
	            if (PropertyChanged != null)
	            {

	                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
	            }

	        }

	        /// <summary>
	        /// Positions into CaptureDevices (mic fields) or RenderDevices (speaker fields). The
	        /// conflict getters treat 0 as "nothing selected", and AudioDeviceIndexToParams skips
	        /// values below 0 or past the end of the list.
	        /// </summary>
	        private int mSystem_Mic_Index;
	        private int mSystem_Speaker_Index;
	        private int mHeadset_Mic_Index;
	        private int mHeadset_Speaker_Index;

	        /// <summary>
	        /// Held in kilobytes for display; the config itself stores the size in bytes.
	        /// </summary>
	        private uint mReceiveBufferSize = 0;

	        /// <summary>
	        /// Position in the auto-return choice list, 0 to 6, mapped to minutes by the
	        /// AutoHomeIndex setter and back again by setAutoReturnToHome.
	        /// </summary>
	        private uint mAutoHomeIndex = 0;

	        public event PropertyChangedEventHandler PropertyChanged;

	        public GUIAction ApplyChangesCommand { get; private set; }
	        public GUIAction CancelChangesCommand { get; private set; }

	        public GUIAction UserManagerCommand { get; private set; }
	        public GUIAction TestConfigCommand { get; private set; }
	        public GUIAction TestVideoDBCommand { get; private set; }
	        public GUIAction OpenClientCFGCommand { get; private set; }
	        public GUIAction SMTPSetupCommand { get; private set; }
	        public GUIAction SelectSitesCommand { get; private set; }
	        public GUIAction ShowServerConfigCommand { get; private set; }

	        public GUIAction ShowSnapshotsCommand { get; private set; }
	        public GUIAction ShowFTSClientCommand { get; private set; }

	        public ObservableCollection<AudioDeviceInfo> RenderDevices   { get; set; }
	        public ObservableCollection<AudioDeviceInfo> CaptureDevices  { get; set; }

	        /// <summary>
	        /// Each index setter only stores the value and re-raises the conflict bindings through
	        /// checkAudioConflict. It does not raise its own name, so populateAudioLookups raises
	        /// the index names explicitly after assigning them.
	        /// </summary>
	        public int System_Mic_Index {
	            get => mSystem_Mic_Index;
	            set {
	                mSystem_Mic_Index = value;
	                checkAudioConflict();
	            }
	        }

	        public int System_Speaker_Index {
	            get => mSystem_Speaker_Index;
	            set {
	                mSystem_Speaker_Index = value;
	                checkAudioConflict();
	            }
	        }

	        public int Headset_Mic_Index {
	            get => mHeadset_Mic_Index;
	            set {
	                mHeadset_Mic_Index = value;
	                checkAudioConflict();
	            }
	        }

	        public int Headset_Speaker_Index {
	            get => mHeadset_Speaker_Index;
	            set {
	                mHeadset_Speaker_Index = value;
	                checkAudioConflict();
	            }
	        }

	        /// <summary>
	        /// Writes through to the config in bytes. For example, 64 stores 65536 in
	        /// PlaybackBufferSize. CFGFile.AudioSettings must exist before this is set. The setter
	        /// refreshes only RBSizeLabel, so ResetClientCFG raises ReceiveBufferSize separately.
	        /// </summary>
	        public uint ReceiveBufferSize {
	            get => mReceiveBufferSize;
	            set {
	                mReceiveBufferSize = value;
	                CFGFile.AudioSettings.PlaybackBufferSize = mReceiveBufferSize * 1024;
	                OnPropertyChanged("RBSizeLabel");
	            }
	        }

	        public Visibility ResetButtonVisible {
	            get {
	                if (ServerMode)
	                    return Visibility.Hidden;
	                return Visibility.Visible;
	            }
	        }

	        public bool ClientMode {
	            get => !ServerMode;
	        }

	        public bool ServerMode { get; set; } 

	        /// <summary>
	        /// Copied from GeneralSettings.CertStoreMode each time CFGFile is assigned; nothing
	        /// here writes it back to the config.
	        /// </summary>
	        public SiteCertProvider.CertStorageMode CertStoreMode { get; set; }
	        /// <summary>
	        /// Reads the config value directly, not CertStoreMode. CanApplyChanges re-raises this
	        /// name on each query and refuses to apply in the same 0 case, so the warning and the
	        /// disabled Apply button appear together.
	        /// </summary>
	        public Visibility CertFileStorageWarning {
	            get {
	                if (CFGFile.GeneralSettings.CertStoreMode == 0)
	                    return Visibility.Visible;
	                return Visibility.Hidden;
	            }
	        }
	        public bool AuxConnMode { get; set; }


	        public enum AudioProblemTypes { None, Conflict, Missing }
	        /// <summary>
	        /// Set only as a side effect of reading AudioDeviceConflict. AudioDeviceMessage reports
	        /// whatever this last held, so the message is current only after that getter has run.
	        /// </summary>
	        public AudioProblemTypes AudioProblem = AudioProblemTypes.None;

	        /// <summary>
	        /// Reads and writes straight into AudioSettings.PlaybackThreshold, with no copy of its
	        /// own; PTLevelLabel shows it as a percentage.
	        /// </summary>
	        public uint PTLevel {
	            get => CFGFile.AudioSettings.PlaybackThreshold;
	            set {
	                CFGFile.AudioSettings.PlaybackThreshold = value;
	                OnPropertyChanged("PTLevel");
	                OnPropertyChanged("PTLevelLabel");
	            }
	        }

	        /// <summary>
	        /// The getter reports 0 in server mode, or when the config or site list is absent. The
	        /// setter always writes GeneralSettings and in client mode also the site list, so
	        /// SiteList must be non-null then. LogonSiteName is refreshed with it.
	        /// </summary>
	        public uint LogonSiteID {
	            get {
	                if (CFGFile == null)
	                    return 0;
	                if (CFGFile.SiteList == null)
	                    return 0;
	                if (ServerMode)
	                    return 0;
	                return CFGFile.SiteList.logonSiteID;
	            }
	            set {
	                CFGFile.GeneralSettings.LogonSiteID = value;
	                if (!ServerMode ) {
	                    CFGFile.SiteList.logonSiteID = value; 
	                }
	                OnPropertyChanged("LogonSiteID");
	                OnPropertyChanged("LogonSiteName");
	            }
	        }


	        /// <summary>
	        /// Searches the site list for the logon site ID and falls back to a synthetic label.
	        /// For example, ID 7 with no matching entry gives "Site-7". It reads
	        /// SiteList.logonSiteID even in server mode.
	        /// </summary>
	        public string LogonSiteName {
	            get {
	                if (CFGFile == null)
	                    return "N/A";
	                if (CFGFile.SiteList == null)
	                    return "N/A";

	                foreach (var site in CFGFile.SiteList.siteList) {
	                    if (site.siteID == CFGFile.SiteList.logonSiteID) {
	                        return site.siteName;
	                    }
	                }

	                return $"Site-{CFGFile.SiteList.logonSiteID}";
	            }
	        }

	        /// <summary>
	        /// The site picker is offered only in client mode and only while
	        /// GeneralSettings.LogonSiteID is still 0.
	        /// </summary>
	        public Visibility ShowSelectSites {
	            get {
	                if (ServerMode)
	                    return Visibility.Hidden;
	                if (CFGFile.GeneralSettings.LogonSiteID != 0)
	                    return Visibility.Hidden;
	                return Visibility.Visible;
	            }
	        }



	        /// <summary>
	        /// The protobuf round trip gives the model its own copy, so edits in the window leave
	        /// the caller's object untouched until a save pushes them out. The follow-up sync runs
	        /// only when the incoming object has GeneralSettings. In client mode it rewrites
	        /// GeneralSettings.LogonSiteID from the site list, which therefore must be present.
	        /// </summary>
	        public RIOSClientCFG CFGFile { get => mCFGFile;
	            set {
	                MemoryStream stream = new MemoryStream();
	                ProtoBuf.Serializer.Serialize(stream, value);
	                stream.Seek(0, SeekOrigin.Begin);
	                mCFGFile = ProtoBuf.Serializer.Deserialize<RIOSClientCFG>(stream);

	                if (value != null && value.GeneralSettings != null) {
	                    CertStoreMode = (SiteCertProvider.CertStorageMode)CFGFile.GeneralSettings.CertStoreMode;
	                    OnPropertyChanged("CFGFile");
	                    if (ServerMode)
	                        LogonSiteID = 0;
	                    else
	                        LogonSiteID = CFGFile.SiteList.logonSiteID;
	                }

	            }
	        }

	        /// <summary>
	        /// Maps the list position to minutes: 0→0, 1→1, 2→5, 3→10, 4→20, 5→30, 6→45. For
	        /// example, index 3 stores 10. The field is stored before the null checks, and an index
	        /// above 6 is kept here while the config stays unchanged.
	        /// </summary>
	        public uint AutoHomeIndex {
	            get => mAutoHomeIndex;
	            set {
	                mAutoHomeIndex = value;
	                if (CFGFile == null)
	                    return;
	                if (CFGFile.GeneralSettings == null)
	                    return;
	                switch (value) {
	                    case 0:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 0;
	                        break;
	                    case 1:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 1;
	                        break;
	                    case 2:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 5;
	                        break;
	                    case 3:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 10;
	                        break;
	                    case 4:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 20;
	                        break;
	                    case 5:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 30;
	                        break;
	                    case 6:
	                        CFGFile.GeneralSettings.AutoReturnToHomeSite = 45;
	                        break;
	                }
	                OnPropertyChanged("AutoHomeIndex");
	            }
	        }

	        /// <summary>
	        /// Inverse of the AutoHomeIndex mapping, for example 20 → index 4. It writes the field
	        /// directly so the setter does not map the value a second time. A minute value outside
	        /// the table is still stored in the config, but the index keeps its previous value.
	        /// </summary>
	        public void setAutoReturnToHome(uint value) {
	            CFGFile.GeneralSettings.AutoReturnToHomeSite = value;

	            switch (value) {
	                case 0:
	                    mAutoHomeIndex = 0;
	                    break;
	                case 1:
	                    mAutoHomeIndex = 1;
	                    break;
	                case 5:
	                    mAutoHomeIndex = 2;
	                    break;
	                case 10:
	                    mAutoHomeIndex = 3;
	                    break;
	                case 20:
	                    mAutoHomeIndex = 4;
	                    break;
	                case 30:
	                    mAutoHomeIndex = 5;
	                    break;
	                case 45:
	                    mAutoHomeIndex = 6;
	                    break;
	            }
	            OnPropertyChanged("AutoHomeIndex");
	        }

	        /// <summary>
	        /// True only when AudioCompression is exactly 1, so any other codec number reads as
	        /// false. This setter raises no change notification; ResetClientCFG raises this name
	        /// itself. ClientAudioCodec exposes the same field as a raw number.
	        /// </summary>
	        public bool EnableAudioCompression {
	            get {
	                if (CFGFile == null)
	                    return false;
	                if (CFGFile.AudioSettings == null)
	                    return false;
	                return (CFGFile.AudioSettings.AudioCompression == 1 ? true : false);
	            }
	            set {
	                if (CFGFile == null)
	                    return;
	                if (CFGFile.AudioSettings == null)
	                    return;
	                CFGFile.AudioSettings.AudioCompression = (uint)(value ? 1 : 0);
	            }
	        }

	        public string RBSizeLabel => $"{ReceiveBufferSize} Kbytes";

	        /// <summary>
	        /// Reads AudioSettings without a null check, so it needs the config sections built by
	        /// the constructor or loaded data.
	        /// </summary>
	        public string PTLevelLabel => $"{CFGFile.AudioSettings.PlaybackThreshold} %";

	        /// <summary>
	        /// Stores its own protobuf copy, like CFGFile. ResetClientCFG tests this for null
	        /// before pulling server values.
	        /// </summary>
	        public RIOSGlobalConfig ClientGlobalProfile {get { return m_client_config; }
	            set {

	                m_client_config = value;
	                MemoryStream stream = new MemoryStream();
	                ProtoBuf.Serializer.Serialize(stream, value);
	                stream.Seek(0, SeekOrigin.Begin);
	                m_client_config = ProtoBuf.Serializer.Deserialize<RIOSGlobalConfig>(stream);
	                OnPropertyChanged("ClientConfig");
	            } }

	        /// <summary>
	        /// Edited in place by SmtpWindow; GetSMTPParams converts it into the SmtpParams form.
	        /// </summary>
	        SySmtpParams clientSmtpParams = new SySmtpParams();

	        AllAssets m_AllAssets;

	        //field variable
	        private RIOSClientCFG mCFGFile;
	        RIOSGlobalConfig m_client_config;
	        /// <summary>
	        /// Left open after a successful TestVideoDB and closed at the start of the next test.
	        /// </summary>
	        SqlConnection mConn = null;
	        /// <summary>
	        /// Message of the last failed database connection, shown in TestVideoDB's warning box.
	        /// </summary>
	        string mLastError = null;
	        /// <summary>
	        /// Source tag passed to Log.WriteDebug.
	        /// </summary>
	        string ls ="ClientConfigModel";
	        public ClientConfigModel(AllAssets allAssets)
	        {
	            m_AllAssets = allAssets;
	            // This assignment copies an empty config that has no GeneralSettings, so the
	            // setter's sync block is skipped. The sections below are then attached to the
	            // model's own copy, because the getter returns that copy directly.
	            CFGFile = new RIOSClientCFG();
	            CFGFile.GeneralSettings = new ClientGeneralSettings();
	            CFGFile.AudioSettings = new ClientAudioSettings();
	            CFGFile.VideoSettings = new ClientVideoSettings();
	            CFGFile.DispatchSettings = new ClientDispatchSettings();
	            CFGFile.ScreenSettings = new ClientScreenOptions();
	            CertStoreMode = SiteCertProvider.CertStorageMode.StorageDisabled;
	            CaptureDevices = new ObservableCollection<AudioDeviceInfo>();
	            RenderDevices = new ObservableCollection<AudioDeviceInfo>();
	            // Each index setter fires conflict notifications. That is harmless here because no
	            // one has subscribed yet.
	            System_Mic_Index = 0; // just in case...
	            System_Speaker_Index = 0;
	            Headset_Mic_Index = 0;
	            Headset_Speaker_Index = 0;
	            AuxConnMode = true;
	            RequestShowLogon = false;
	            // Created but not started; StartAudioDeviceMonitor must be called before device
	            // changes are reported.
	            ADM = new AudioDeviceMonitor();
	            IsAdmin = false;
	            InitCommands();
	        }

	        /// <summary>
	        /// Subscribes before Start so no early event is missed. Each call adds one more
	        /// subscription, so a second call would run the handler twice per event.
	        /// </summary>
	        public void StartAudioDeviceMonitor() {
	            ADM.OnAudioDeviceStateChanged += ADM_OnAudioDeviceStateChanged;
	            ADM.Start();
	        }

	        /// <summary>
	        /// Notifies OnConfChange and OnDevStateChanged before re-enumerating, so subscribers
	        /// run while the old device lists are still in place. The index properties keep their
	        /// numeric values across the rebuild.
	        /// </summary>
	        private void ADM_OnAudioDeviceStateChanged(string deviceID, DeviceState state, string deviceName)  {

	            if (OnConfChange != null)
	                OnConfChange();

	            if (OnDevStateChanged != null)
	                OnDevStateChanged(deviceID, deviceName);

	            if (state != DeviceState.Active) {
	                Console.WriteLine("Device Active State Changed!!!!");
	            }
	            EnumDevices();


	        }

	        public event CCMApplyChange OnCCMApplyChange;

	        public event DOnClientConfigChanged OnClientConfigChanged;

	        /// <summary>
	        /// Each GUIAction gets an execute delegate, a can-execute predicate, a label and an
	        /// icon path. ShowServerConfigCommand also takes a visibility predicate (CanSeeAdmin).
	        /// The FTS and Snapshots commands start out Collapsed.
	        /// </summary>
	        void InitCommands() {
	            ApplyChangesCommand = new GUIAction(param => ApplyChanges(), param => this.CanApplyChanges(),
	                "Apply Changes", "Resources/chatroom_add.png");

	            CancelChangesCommand =
	                new GUIAction(param => CancelChanges(), param => this.CanCancelChanges(), "Apply Changes",
	                    "Resources/chatroom_add.png");

	            // Runs ResetClientCFG, which overwrites local fields with the server-supplied
	            // client profile.
	            TestConfigCommand = new GUIAction(param => ResetClientCFG(), param => this.CanCancelChanges(), "TestConfig",
	                "Resources/chatroom_add.png");
	            TestVideoDBCommand = new GUIAction(param =>
	                    TestVideoDB(),
	                param => this.CanCancelChanges(), "TestConfig",
	                "Resources/chatroom_add.png");

	            OpenClientCFGCommand = new GUIAction(param => LaunchClientCFG(), param => this.CanCancelChanges(),
	                "Open CFG File", "Resources/chatroom_add.png");

	            SMTPSetupCommand = new GUIAction(param => SetupSmtpParams(), param => this.CanTrue(), "SMTP Setup",
	                "/CHWCommon;component/Resources/save16.png");

	           

	            SelectSitesCommand = new GUIAction(param => SelectLogonSite(), param => this.CanTrue(), "SMTP Setup",
	                "/CHWCommon;component/Resources/save16.png");

	            ShowServerConfigCommand = new GUIAction(param => ShowServerConfig(), param => this.CanAdmin(), param => this.CanSeeAdmin(), "Configure Server",
	                "/CHWCommon;component/Resources/save16.png");

	            ShowFTSClientCommand = new GUIAction(param => ShowFTSClient(), param => true , "FTS Client",
	                "/CHWCommon;component/Resources/save16.png");
	            ShowFTSClientCommand.Visibility = System.Windows.Visibility.Collapsed;

	            ShowSnapshotsCommand = new GUIAction(param => ShowSnapshots(), param => this.CanAdmin(), "Snapshots",
	                "/CHWCommon;component/Resources/save16.png");
	            ShowSnapshotsCommand.Visibility = System.Windows.Visibility.Collapsed;

	            AuxConnMode = true; // handle aux connections..
	        }

	        public double ClientConfigToolbarHeight {  get { return 30; } }

	        /// <summary>
	        /// Both admin predicates return IsAdmin, which the constructor sets to false. The
	        /// server-config and snapshot commands stay disabled until a caller sets IsAdmin.
	        /// </summary>
	        bool CanSeeAdmin() {
	            return IsAdmin;
	        }

	        void ShowSnapshots() {
	        }

	        bool CanAdmin() {
	            return IsAdmin;
	        }

	        public bool IsAdmin { get; set; }

	        public event DCCM_ShowServerConfig CCM_ShowServerConfig;
	        public event DCCM_ShowFTSClient CCM_ShowFTSClient;
	        /// <summary>
	        /// Only raises CCM_ShowServerConfig; with no subscriber, the command does nothing.
	        /// </summary>
	        void ShowServerConfig() {

	            if (CCM_ShowServerConfig != null)
	                CCM_ShowServerConfig();
	        }

	        void ShowFTSClient() {

	            if (CCM_ShowFTSClient != null)
	                CCM_ShowFTSClient();
	        }

	        public event DOnSelectLogonSite OnSelectLogonSite;
	        /// <summary>
	        /// Leaves site selection to the subscriber of OnSelectLogonSite; with none attached,
	        /// nothing happens.
	        /// </summary>
	        void SelectLogonSite() {

	            if (OnSelectLogonSite != null)
	                OnSelectLogonSite();

	        }

	        public SmtpParams GetSMTPParams() {
	            return clientSmtpParams.GetGlobalSmtpParamsObj();
	        }

	        /// <summary>
	        /// Opens a modal SMTP editor over clientSmtpParams. Only a true dialog result counts as
	        /// a change, and OnSMTPConfigChanged only writes to the console. Any exception is shown
	        /// to the user and logged instead of being thrown.
	        /// </summary>
	        void SetupSmtpParams() {

	            try {
	                var win = new SmtpWindow(clientSmtpParams);
	                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
	                win.Topmost = true;
	                var ret = win.ShowDialog();
	                if (ret == true) {
	                    OnSMTPConfigChanged();
	                }
	            }
	            catch (Exception ex) {
	                MessageBox.Show("Error - " + ex.Message);
	                Log.WriteException("SmtpMail", ex);
	            }
	        }

	        private void OnSMTPConfigChanged() {
	            Console.Write("SMTP Configuration Changed.");
	        }

	        /// <summary>
	        /// Opens the saved RIOSClient.CFG in Notepad and then closes the config window through
	        /// CancelChanges. Edits held in CFGFile are not written out by this path.
	        /// </summary>
	        private void LaunchClientCFG() {
	            string path = BradaVanFolders.AppDataRiosClientFileName("RIOSClient.CFG");
	            if (File.Exists(path)) {
	                Process.Start(@"notepad.exe", path);
	                CancelChanges();
	            }
	            else
	                MessageBox.Show("File Does Not Exist.");
	        }

	        /// <summary>
	        /// Goes through the CFGFile setter, so the model works on a copy of cc.
	        /// </summary>
	        public void LoadCFG(RIOSClientCFG cc) {
	            CFGFile = cc;
	        }

	        private void Disconnect() {
	            mConn.Close();
	        }

	        private void Update() {

	        }

	        /// <summary>
	        /// Builds a SQL Server connection string from VideoSettings, with null fields turned
	        /// into empty strings, and tries to open it. Any previous open connection is closed
	        /// first. The finally block restores the cursor even when opening fails. The outcome is
	        /// shown in a message box and also returned.
	        /// </summary>
	        protected bool TestVideoDB() {

	            bool result = false;
	            string connectionString;
	            try {
	                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
	                try {
	                    if (mConn != null && mConn.State == System.Data.ConnectionState.Open)
	                        Disconnect();
	                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
	                    builder.DataSource = CFGFile.VideoSettings.VideoViewer_SQLServerIP ?? "";
	                    builder.InitialCatalog = CFGFile.VideoSettings.VideoViewer_SQLServerDB ?? "";
	                    builder.UserID = CFGFile.VideoSettings.VideoViewer_SQLServerUser ?? "";
	                    builder.Password = CFGFile.VideoSettings.VideoViewer_SQLServerPass ?? "";
	                    connectionString = builder.ConnectionString;
	                    mConn = new SqlConnection(connectionString);
	                    mConn.Open();
	                    result = true;
	                }
	                catch (Exception ex) {
	                    mLastError = ex.Message;
	                }

	            }
	            finally {
	                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
	            }
	            if (result == false)
	                MessageBox.Show("Unable to connect to database. Recording entries will not be stored in the database.  Please restart the Rios Client to try again.\r\n\r\nError Description: " + mLastError, "Video", MessageBoxButton.OK, MessageBoxImage.Warning);
	            else
	                MessageBox.Show("Connection Successful. Recording entries will be stored in the database. ", "Video", MessageBoxButton.OK, MessageBoxImage.Asterisk);

	            return result;

	        }

	        private bool CanTrue() {
	            return true;
	        }

	        /// <summary>
	        /// Keeps a copy of the global profile and a reference to the server config.
	        /// Server_Settings is set before the reset because ResetClientCFG reads
	        /// Server_Settings.ClientCFG.
	        /// </summary>
	        public void ConfigureClient(RIOSGlobalConfig Config, RIOSServerConfig ServerConfig) {
	            this.ClientGlobalProfile = Config;
	            Server_Settings = ServerConfig;
	            if (ClientGlobalProfile.ForceClientProfile)
	                ResetClientCFG();
	        }

	        /// <summary>
	        /// Checks only ClientGlobalProfile for null. It also needs Server_Settings.ClientCFG
	        /// and its sections to be present. It copies a chosen set of audio, general and screen
	        /// fields and then replaces VideoSettings wholesale.
	        /// </summary>
	        internal void ResetClientCFG() {

	            if (ClientGlobalProfile == null) {
	                MessageBox.Show("Did not receive Client Configuration Update");
	                return;
	            }


	            CFGFile.AudioSettings.AudioCompression = Server_Settings.ClientCFG.AudioSettings.AudioCompression;
	            CFGFile.AudioSettings.AudioFilter = Server_Settings.ClientCFG.AudioSettings.AudioFilter;
	            CFGFile.AudioSettings.PlaybackBufferSize = Server_Settings.ClientCFG.AudioSettings.PlaybackBufferSize;
	                // Reassigning through ReceiveBufferSize rewrites the byte count as kilobytes ×
	                // 1024. For example, a server value of 33000 becomes 32, and 32768 is stored.
	                ReceiveBufferSize = Server_Settings.ClientCFG.AudioSettings.PlaybackBufferSize / 1024;
	            CFGFile.AudioSettings.PlaybackThreshold = Server_Settings.ClientCFG.AudioSettings.PlaybackThreshold;
	                PTLevel = Server_Settings.ClientCFG.AudioSettings.PlaybackThreshold;


	            CFGFile.GeneralSettings.AllowMultipleInstances = Server_Settings.ClientCFG.GeneralSettings.AllowMultipleInstances;
	            CFGFile.GeneralSettings.HideInactiveAssets = Server_Settings.ClientCFG.GeneralSettings.HideInactiveAssets;
	            CFGFile.GeneralSettings.GPSReportInterval = Server_Settings.ClientCFG.GeneralSettings.GPSReportInterval;
	            CFGFile.GeneralSettings.NumTopAssets =  Server_Settings.ClientCFG.GeneralSettings.NumTopAssets;
	                // Goes through setAutoReturnToHome so the displayed list position matches the
	                // copied minute value.
	                setAutoReturnToHome(Server_Settings.ClientCFG.GeneralSettings.AutoReturnToHomeSite);
	            CFGFile.GeneralSettings.PlayAlertTone = Server_Settings.ClientCFG.GeneralSettings.PlayAlertTone;
	            CFGFile.GeneralSettings.Snapshots_AutoOpen = Server_Settings.ClientCFG.GeneralSettings.Snapshots_AutoOpen;

	            CFGFile.ScreenSettings.Screen1StartWindowCustomSettings = Server_Settings.ClientCFG.ScreenSettings.Screen1StartWindowCustomSettings;

	                // VideoSettings is swapped for a protobuf copy, so later edits never alter the
	                // server's object; mCFGFile is the same object the CFGFile getter returns.
	                MemoryStream stream = new MemoryStream();
	                ProtoBuf.Serializer.Serialize(stream, Server_Settings.ClientCFG.VideoSettings);
	                stream.Seek(0, SeekOrigin.Begin);
	                mCFGFile.VideoSettings = ProtoBuf.Serializer.Deserialize<ClientVideoSettings>(stream);

	            OnPropertyChanged("CFGFile");
	            OnPropertyChanged("ReceiveBufferSize");
	            OnPropertyChanged("PTLabel");
	            OnPropertyChanged("AutoHomeIndex");
	            OnPropertyChanged("EnableAudioCompression");
	        }

	        private void CONFIG_OnConfigChanged() {
	            OnPropertyChanged("CONFIG");
	        }

	        /// <summary>
	        /// Clears and refills the existing collections instead of replacing them, so bindings
	        /// attached to these instances keep working. ADM is re-enumerated first so the lists
	        /// reflect current hardware.
	        /// </summary>
	        private void EnumDevices() {
	            ADM.EnumDevices();
	            CaptureDevices.Clear();
	            RenderDevices.Clear();
	            foreach (AudioDeviceInfo adi in ADM.CaptureDevices) {
	                CaptureDevices.Add(adi);
	            }
	            foreach (AudioDeviceInfo adi in ADM.RenderDevices) {
	                RenderDevices.Add(adi);
	            }
	            OnPropertyChanged("CaptureDevices");
	            OnPropertyChanged("RenderDevices");
	        }

	        /// <summary>
	        /// Enumerates devices before resolving names so the indexes match the freshly built
	        /// lists. Stored device names are resolved to positions through ADM. The auto-return,
	        /// buffer-size and threshold displays are then re-synced from the config, which must
	        /// have GeneralSettings.
	        /// </summary>
	        public void populateAudioLookups() {
	            if (CFGFile.AudioSettings == null)
	                return;

	            EnumDevices();

	            System_Mic_Index = ADM.GetCaptureDeviceByName(CFGFile.AudioSettings.Sound_PrimaryInput);
	            Headset_Mic_Index =  ADM.GetCaptureDeviceByName(CFGFile.AudioSettings.Sound_BluetoothInput);
	            OnPropertyChanged("System_Mic_Index");
	            OnPropertyChanged("Headset_Mic_Index");

	            System_Speaker_Index =  ADM.GetRenderDeviceByName(CFGFile.AudioSettings.Sound_PrimaryOutput);
	            Headset_Speaker_Index = ADM.GetRenderDeviceByName(CFGFile.AudioSettings.Sound_BluetoothOutput);;
	            OnPropertyChanged("System_Speaker_Index");
	            OnPropertyChanged("Headset_Speaker_Index");


	            setAutoReturnToHome(CFGFile.GeneralSettings.AutoReturnToHomeSite);
	            ReceiveBufferSize = CFGFile.AudioSettings.PlaybackBufferSize / 1024;
	            PTLevel = CFGFile.AudioSettings.PlaybackThreshold;
	        }

	        /// <summary>
	        /// Only raises notifications; the conflict getters do the actual evaluation when the
	        /// bindings re-read them.
	        /// </summary>
	        private void checkAudioConflict() {
	            OnPropertyChanged("Mic_ConflictColor");
	            OnPropertyChanged("Speaker_ConflictColor");
	            OnPropertyChanged("AudioDeviceConflict");
	        }

	        /// <summary>
	        /// Copies the name and ID of each selected device into AudioSettings. An index outside
	        /// its list leaves the previously stored name and ID as they were. SaveClientCFG calls
	        /// this just before serializing.
	        /// </summary>
	        private void AudioDeviceIndexToParams() {

	            if (System_Mic_Index > -1 && System_Mic_Index < CaptureDevices.Count) {
	                CFGFile.AudioSettings.Sound_PrimaryInput = CaptureDevices[System_Mic_Index].DeviceName;
	                CFGFile.AudioSettings.Sound_PrimaryInput_ID = CaptureDevices[System_Mic_Index].DeviceID;
	            }

	            if (Headset_Mic_Index > -1 && Headset_Mic_Index < CaptureDevices.Count) {
	                CFGFile.AudioSettings.Sound_BluetoothInput = CaptureDevices[Headset_Mic_Index].DeviceName;
	                CFGFile.AudioSettings.Sound_BluetoothInput_ID = CaptureDevices[Headset_Mic_Index].DeviceID;
	            }

	            if (System_Speaker_Index > -1 && System_Speaker_Index < RenderDevices.Count) {
	                CFGFile.AudioSettings.Sound_PrimaryOutput = RenderDevices[System_Speaker_Index].DeviceName;
	                CFGFile.AudioSettings.Sound_PrimaryOutput_ID = RenderDevices[System_Speaker_Index].DeviceID;
	            }

	            if (Headset_Speaker_Index > -1 && Headset_Speaker_Index < RenderDevices.Count) {
	                CFGFile.AudioSettings.Sound_BluetoothOutput = RenderDevices[Headset_Speaker_Index].DeviceName;
	                CFGFile.AudioSettings.Sound_BluetoothOutput_ID = RenderDevices[Headset_Speaker_Index].DeviceID;
	            }

	        }

	        private bool CanRunUserManager() {
	            return true;
	        }

	        private bool CanCancelChanges()
	        {
	            return true;
	        }

	        /// <summary>
	        /// Closes the window without saving. CFGFile keeps any edits in memory, so they
	        /// reappear the next time the window opens.
	        /// </summary>
	        void CancelChanges() {
	            if (_config != null) {
	                _config.Close();
	                _config = null;
	            }
	        }

	        /// <summary>
	        /// Raising CertFileStorageWarning here makes the warning track the setting each time
	        /// the command manager re-queries. Applying is refused while CertStoreMode is 0.
	        /// </summary>
	        bool CanApplyChanges()
	        {
	            OnPropertyChanged("CertFileStorageWarning"); // allow binding to refresh...
	            if (CFGFile.GeneralSettings.CertStoreMode == 0)
	                return false;
	            return true;
	        }

	        public string AudioDeviceMessage {

	            get {
	                switch (AudioProblem) 
	                {
	                    case AudioProblemTypes.Conflict:  return "Audio Device Conflict Detected ! System and Headset devices are exclusive.";
	                    case AudioProblemTypes.Missing:   return "Please Select a Sound Device for Speaker Output and Microphone Input.";
	                    default:                          return "";
	                }
	                
	            }
	        }

	        /// <summary>
	        /// Conflict is checked before Missing, and index 0 counts as unselected. For example,
	        /// mics 2 and 2 give Conflict, mics 0 and 0 give Missing, and mics 0 and 3 with
	        /// distinct nonzero speakers give None. Reading this getter updates AudioProblem and
	        /// refreshes the message.
	        /// </summary>
	        public Visibility AudioDeviceConflict {
	            get {
	                if ((System_Mic_Index == Headset_Mic_Index && System_Mic_Index != 0) ||
	                    (System_Speaker_Index == Headset_Speaker_Index && System_Speaker_Index != 0))
	                {
	                    AudioProblem = AudioProblemTypes.Conflict;
	                    OnPropertyChanged("AudioDeviceMessage");
	                    return Visibility.Visible;
	                }

	                if ( (System_Mic_Index == 0 && Headset_Mic_Index == 0) ||
	                     ( System_Speaker_Index == 0 && Headset_Speaker_Index == 0))
	                {
	                    AudioProblem = AudioProblemTypes.Missing;
	                    OnPropertyChanged("AudioDeviceMessage");
	                    return Visibility.Visible;
	                }

	                AudioProblem = AudioProblemTypes.None;
	                OnPropertyChanged("AudioDeviceMessage");
	                return Visibility.Collapsed;
	            }
	        }
	        /// <summary>
	        /// Red only when both mic indexes are equal and nonzero; two unselected (0) devices
	        /// stay black.
	        /// </summary>
	        public System.Windows.Media.Brush Mic_ConflictColor {
	            get {
	                if (System_Mic_Index == Headset_Mic_Index && System_Mic_Index != 0)
	                    return Brushes.Red;
	                return Brushes.Black;
	            }
	        }
	        public System.Windows.Media.Brush Speaker_ConflictColor {
	            get {
	                if (System_Speaker_Index == Headset_Speaker_Index && System_Speaker_Index != 0)
	                    return Brushes.Red;
	                return Brushes.Black;
	            }
	        }
	        /// <summary>
	        /// Raw view of AudioCompression, the same field EnableAudioCompression maps to a bool.
	        /// </summary>
	        public uint ClientAudioCodec {
	            get {
	                if (CFGFile == null)
	                    return 0;
	                if (CFGFile.AudioSettings == null)
	                    return 0;
	                return CFGFile.AudioSettings.AudioCompression;
	            }
	            set {
	                if (CFGFile == null)
	                    return;
	                if (CFGFile.AudioSettings == null)
	                    return;
	                CFGFile.AudioSettings.AudioCompression = value;
	            }
	        }

	        /// <summary>
	        /// Accesses AudioSettings without null checks, unlike the compression properties.
	        /// </summary>
	        public bool AudioFilter { get => CFGFile.AudioSettings.AudioFilter;
	            set {
	                CFGFile.AudioSettings.AudioFilter = value;
	                OnPropertyChanged("AudioFilter");
	            }
	        }

	        public string ErrorMsg_NumTopAssets { get; set; }
	        public string ErrorMsg_SQLServerIP { get; set; }
	        public RIOSServerConfig Server_Settings { get; set; }

	        /// <summary>
	        /// Stops at the first failing check. NumTopAssets of 15 fails and 16 passes. The SQL
	        /// server address is tested with IPUtils.IsValidAddress. Each passing check clears its
	        /// error text and re-raises the binding.
	        /// </summary>
	        private bool ValidateSettings() {
	            if (CFGFile.GeneralSettings.NumTopAssets < 16) {
	                ErrorMsg_NumTopAssets = "Must be Over 16";
	                OnPropertyChanged("ErrorMsg_NumTopAssets");
	                return false;
	            }
	            else
	                ErrorMsg_NumTopAssets = "";
	                OnPropertyChanged("ErrorMsg_NumTopAssets");


	            if (!IPUtils.IsValidAddress(CFGFile.VideoSettings.VideoViewer_SQLServerIP)) {
	                ErrorMsg_SQLServerIP = " invalid";
	                OnPropertyChanged("ErrorMsg_SQLServerIP");
	                return false;
	            }
	            else
	                ErrorMsg_SQLServerIP = "";
	                OnPropertyChanged("ErrorMsg_SQLServerIP");
	            return true;
	        }

	        public bool RequestShowLogon { get; set; }

	        /// <summary>
	        /// Always takes the restart path of SaveClientCFG.
	        /// </summary>
	        public void ApplyChanges() {
	            Log.WriteDebug(ls,"ApplyChanged in ClientConfig --- Sending Request to save RIOSClient.CFG");
	            SaveClientCFG(true);
	        }

	        /// <summary>
	        /// Does nothing if validation fails. OnClientConfigChanged fires before
	        /// AudioDeviceIndexToParams, so its subscribers see the device fields from before this
	        /// save. In server mode the config is only handed to OnCCMApplyChange. The window is
	        /// closed last, and a failure to close is logged.
	        /// </summary>
	        public void SaveClientCFG(bool RestartClient) {
	            if (!ValidateSettings())
	                return;

	            if (!ServerMode) {

	                if (OnClientConfigChanged != null)
	                    OnClientConfigChanged(CFGFile);

	                AudioDeviceIndexToParams();

	                MemoryStream stream = new MemoryStream();
	                ProtoBuf.Serializer.Serialize(stream, CFGFile);
	                stream.Seek(0, SeekOrigin.Begin);
	                // MemoryStream.ToArray copies the whole stream whatever the current position
	                // is.
	                byte[] buffer = stream.ToArray();
	                // The unmanaged copy is freed right after the RiosScreen call returns, so the
	                // pointer is valid only for the duration of that call.
	                IntPtr ptr = Marshal.AllocHGlobal(buffer.Length);
	                Marshal.Copy(buffer, 0, ptr, buffer.Length);
	                if (RestartClient)
	                    RiosScreen.MsgConfig_ApplyAndRestart(ptr, buffer.Length);
	                else
	                    RiosScreen.MsgConfig_SetAllParameters(ptr, buffer.Length);

	                Marshal.FreeHGlobal(ptr);

	                if (OnConfChange != null)
	                    OnConfChange();

	            }
	            else {
	                if (OnCCMApplyChange != null)
	                    OnCCMApplyChange(CFGFile);
	            }

	            if (_config != null) {
	                try {
	                    _config.Close();
	                    _config = null;
	                }
	                catch (Exception ex) {
	                    Log.WriteDebug("ClientConfigMode", "Error closing config window");
	                    Log.WriteDebug("ClientConfigMode", ex.ToString());
	                }
	            }

	        }

	        /// <summary>
	        /// Writes one "key=value\n" line per entry. For example, {A:1, B:2} gives "A=1\nB=2\n".
	        /// </summary>
	        public string ParamsToStr(Dictionary<string, string> Parms) {
	            StringBuilder sb = new StringBuilder();
	            foreach (var a in Parms) {
	                sb.Append(a.Key);
	                sb.Append("=");
	                sb.Append(a.Value);
	                sb.Append("\n");
	            }
	            return sb.ToString();
	        }

	        /// <summary>
	        /// Inverse of ParamsToStr. For example, "A=1\nB=2\n" splits into three rows, the last
	        /// one empty and counted as blank, and gives {A:1, B:2}. Rows with one '=' are stored,
	        /// and a repeated key keeps its last value. Listed prefixes, blank rows and "comment"
	        /// rows are counted but dropped. Any other row, such as "A=1=2", or a null input, ends
	        /// in null.
	        /// </summary>
	        public Dictionary<string,string> StrToParams(String sData) {
	            char[] eol = new Char[] { '\n' };
	            char[] eq = new Char[] { '=' };

	            var data = new Dictionary<string, string>();

	            try {
	                data.Clear();

	                int count = 0;
	                var rows = sData.Split(eol);
	                StringBuilder sb = new StringBuilder();
	                foreach (var row in rows) {
	                    var kv = row.Split(eq);
	                    if (kv.Length == 2) {
	                        var k = kv[0];
	                        var v = kv[1];
	                        data[k] = v;
	                        count++;
	                    }
	                    else {
	                        if (row.StartsWith("Screen_Options_Available") || row.StartsWith("Screen_Views_Tabs") || row.Trim().Length == 0 || row.StartsWith("comment")) {
	                            count++;
	                        }
	                        else {
	                            sb.Append("Error parsing: ");
	                            sb.Append(row);
	                            sb.Append("\n");
	                        }
	                    }
	                }
	                if (count != rows.Length || rows.Length == 0)
	                    throw new Exception("Param Parse Error");
	                return data;
	            }
	            catch (Exception) {

	            }
	            return null;

	        }

	        /// <summary>
	        /// When the global profile forces the client profile, every opening first overwrites
	        /// local fields from the server. The window is created once and reused, idx picks the
	        /// tab, a minimized window is restored, and then it is shown.
	        /// </summary>
	        public void ShowConfig(int idx) {


	            if (ClientGlobalProfile != null && ClientGlobalProfile.ForceClientProfile)
	                ResetClientCFG();
	            if (!ServerMode) 
	                populateAudioLookups();
	            if (_config == null) {
	                _config = new Window_RIOSClientConfig();
	                _config.DataContext = this;
	                _config.setDataModel();
	                _config.Closed += ConfigClosed;
	            }
	            OnPropertyChanged("ShowSelectSites");

	            _config.ctrlClientSetup.tabControl1.SelectedIndex = idx;
	            if (_config.WindowState == WindowState.Minimized)
	                _config.WindowState = WindowState.Normal;
	            _config.Show();
	            _config.BringIntoView();
	        }

	        /// <summary>
	        /// Casts the page enum to a tab index, so enum values must follow the tab order.
	        /// </summary>
	        public void ShowConfig(Window_ConfigModel.WindowPage page) {
	            ShowConfig((int)page);
	        }

	        public delegate void DOnShowLogonDialog();
	        public event DOnShowLogonDialog OnShowLogonDialog;
	        /// <summary>
	        /// Clearing the reference lets the next ShowConfig build a new window. A pending logon
	        /// request is consumed once, so the dialog follows only the close that CheckConfig
	        /// asked for.
	        /// </summary>
	        private void ConfigClosed(object sender, EventArgs e) {
	            _config = null;
	            if (RequestShowLogon) {
	                RequestShowLogon = false;
	                if (OnShowLogonDialog != null)
	                    OnShowLogonDialog();
	            }
	        }

	        /// <summary>
	        /// An audio conflict or a missing device makes AudioDeviceConflict visible. In that
	        /// case the audio tab opens and the logon dialog is deferred until the window closes;
	        /// otherwise the logon dialog is raised at once.
	        /// </summary>
	        private void CheckConfig() {

	            if (!ServerMode)
	                populateAudioLookups();
	            if (AudioDeviceConflict == Visibility.Visible)
	                {
	                RequestShowLogon = true;
	                ShowConfig(1);
	            }
	            else {
	                if (OnShowLogonDialog != null)
	                    OnShowLogonDialog();
	            }
	        }

	        public delegate void OnConfigChanged();

	        public event OnConfigChanged OnConfChange;

	        public delegate void OnDeviceStateChanged(string deviceId, string deviceName);

	        public event OnDeviceStateChanged OnDevStateChanged;


	        /// <summary>
	        /// Handler signatures for the model's events; the config-carrying ones receive the
	        /// model's own CFGFile instance.
	        /// </summary>
	        public delegate void CCMApplyChange(RIOSClientCFG cc);
	        public delegate void DOnClientConfigChanged(RIOSClientCFG cc);
	        public delegate void DCCM_ShowServerConfig();
	        public delegate void DCCM_ShowFTSClient();

	        public delegate void DOnSelectLogonSite();

	        /// <summary>
	        /// Re-raising CFGFile makes bindings re-read nested settings changed without their own
	        /// notifications.
	        /// </summary>
	        internal void RefreshViews() {
	            OnPropertyChanged("CFGFile");
	        }
	    }
	}
