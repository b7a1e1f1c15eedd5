/*
 * Connects a native render screen to site connections, the client configuration and the logon
 * dialogs. InitClient registers this object as the site list's handler and subscribes to config
 * and site-list events, then starts the screen with three callbacks. Those callbacks copy native
 * buffers into managed arrays and pass them on as events or as site messages. A logon runs from
 * ShowLogonDialog through DoLogonToSite to the primary logon answer, which sends the active site
 * list and connects the secondary sites. SLM and CCM must be assigned before InitClient, and
 * InitLogonModel must run before any logon.
 */
using PELDATRA;
using PELDATRA.Admin;
using ProtoBuf;
using bradavan.rios.config;
using bradavan.rios.rpi;
using bradavan.rios.sw;
using bradavan.rios.udb;
using BradaVan.Global.Crypto;
using BradaVan.Global.TCPIP;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.Sites;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// Implements SiteClientEventInterface so that, once InitClient sets it as
    /// SLM.CustomSiteHandlers, site client callbacks arrive in the SiteClient_ methods below.
    /// </summary>
    public class RIOSClient : SiteClientEventInterface
    {
        /// <summary>
        /// Supplied by the constructor; its OpenGLWindowHandle owns the logon error dialog and is
        /// passed to every site Connect call.
        /// </summary>
        private RiosScreen mRiosScreen;
        /// <summary>
        /// Created on the first call to ShowSiteConfigEditor or ShowGlobalConfigTool and reused
        /// afterwards, so whichever of them runs first decides which config it is built from.
        /// </summary>
        private GlobalConfigTool mGlobalConfigTool;

        public delegate void DOnSiteMessageReceived( RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer );
        public delegate void DOnSiteModuleMessageReceived( RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] buffer );
        public delegate void DOnRSCPMessage( byte[] data, int len );
        public delegate void DOnMediaSessionControl( int siteID, CHW_AppletIdentifiers appType, Guid guid, int netID, uint[] assetList );
        public delegate void DOnMyAssetIDChanged( RIOSSiteClient sc, uint assetID );
        public delegate void DOnSiteConnectionEvent( ushort siteID, int eCode );
        public delegate void DOnCloseApplication();

        public event DOnRSCPMessage OnRSCPMessage;
        public event DOnMediaSessionControl OnMediaSessionControl;

        private readonly string ls = "RIOSClient.cs";
        /// <summary>
        /// Only its AllConfig is read, and only when ShowSiteConfigEditor is the first to create
        /// the config tool.
        /// </summary>
        GlobalConfigModel gcm = new GlobalConfigModel();

        public RIOSClient ( RiosScreen scr )
        {
            mRiosScreen = scr;
            InitCommands();
        }

        /// <summary>
        /// Copies Length bytes out of the native buffer before raising the event, so handlers keep
        /// the data after the native call returns; with no subscriber nothing is copied.
        /// </summary>
        void Scrn_OnRSCPMessage( IntPtr buffer, int Length )
        {
            if ( OnRSCPMessage != null )
            {
                byte[] bTmp = new byte[Length];
                Marshal.Copy( buffer, bTmp, 0, Length );

                OnRSCPMessage( bTmp, Length );
            }
        }

        /// <summary>
        /// Converts the native arguments: the applet number is cast to the enum, the 16 bytes at
        /// gptr become the Guid, and numAssets 32-bit values are read at a 4-byte stride, so 3
        /// assets read offsets 0, 4 and 8. Each value is reinterpreted as uint, so a stored -1
        /// becomes 4294967295.
        /// </summary>
        void Scrn_OnMediaSessionMessage( int siteID, int appletID, IntPtr gptr, int netID, IntPtr assetsPtr, int numAssets )
        {
            CHW_AppletIdentifiers appType = (CHW_AppletIdentifiers)appletID;
            byte[] tempByte = new byte[16];
            Marshal.Copy( gptr, tempByte, 0, 16 );
            Guid guid = new Guid( tempByte );

            uint[] assetArray = new uint[numAssets];
            for ( int i = 0; i < numAssets; i++ )
            {
                assetArray[i] = (uint)Marshal.ReadInt32( assetsPtr, i * 4 );
            }

            if ( OnMediaSessionControl != null )
            {
                OnMediaSessionControl( siteID, appType, guid, netID, assetArray );
            }
        }

        /// <summary>
        /// Sends raw BSCI bytes through the site found by ID; an unknown ID is only logged.
        /// </summary>
        public void SendBSCIMessage( byte[] msgdata, uint siteID )
        {
            var se = SLM.FindSiteById( siteID );
            if ( se != null )
                se.SiteClient.BSCIC.Send( msgdata );
            else
                Log.WriteDebug( ls, "Failed to located a BSCI SiteClient for SiteID " + siteID.ToString() );
        }

        /// <summary>
        /// Outbound path used by the screen; the signed site ID is cast to uint, and a message for
        /// an unknown site is dropped without a log entry.
        /// </summary>
        public void Scrn_SendBsciMessage( int siteID, IntPtr buffer, int Length )
        {
            var se = SLM.FindSiteById( (uint)siteID );
            if ( se != null )
            {
                byte[] tbuff = new byte[Length];
                Marshal.Copy( buffer, tbuff, 0, Length );


                se.SiteClient.BSCIC.Send( tbuff );
            }
        }

        private void InitCommands()
        {
        }

        private bool CanTrue()
        {
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Order matters: handlers are registered before the screen starts so that site-list and
        /// config events raised while loading are not missed.
        /// </summary>
        public bool InitClient( CRIOSClientWin mainWindow, bool disableUpdates )
        {
            SLM.CustomSiteHandlers = this;
            SLM.DisableUpdate = disableUpdates;
            SLM.OnSiteListChanged += SLM_OnSiteListChanged;
            SLM.OnClientCAListChanged += SLM_OnClientCAListChanged;
            CCM.OnClientConfigChanged += CCM_OnClientConfigChanged;

            // A zero handle means the screen has no window yet, so the main window's Win32 handle
            // is used; WindowInteropHelper gives zero for a window not yet created.
            if ( mRiosScreen.OpenGLWindowHandle.Handle.ToInt64() == 0 )
            {
                var win = mainWindow;
                var handle = new WindowInteropHelper( win ).Handle;
                HandleRef main_renderer = new HandleRef( win, handle );
                mRiosScreen.OpenGLWindowHandle = main_renderer;
            }

            bool bRet = mRiosScreen.Start(
                new RiosScreen.DOnRSCPMessage( Scrn_OnRSCPMessage ),
                new RiosScreen.DOnSendBSCIMessage( Scrn_SendBsciMessage ),
                new RiosScreen.DMsg_MediaSessionControl( Scrn_OnMediaSessionMessage )
            );

            // Local sites are loaded and the binding source is set only after a successful start;
            // on failure false is returned with the event handlers still subscribed.
            if ( bRet == true )
            {
                SLM.LoadLocalClientSites();
                mainWindow.DataContext = this;
            }

            return bRet;
        }

        /// <summary>
        /// Applies settings from a changed configuration; AcceptableCAs is split on '|', so a value
        /// such as "A|B|", as written by SLM_OnClientCAListChanged, gives "A", "B" and an empty
        /// last entry.
        /// </summary>
        private void CCM_OnClientConfigChanged( RIOSClientCFG cc )
        {
            SLM.CertStoreMode = (SiteCertProvider.CertStorageMode)cc.GeneralSettings.CertStoreMode;
            SiteCertProvider.AcceptedCAs = cc.GeneralSettings.AcceptableCAs.Split( '|' );
            // A new configuration takes the GUID this client already made, so it is saved with it.
            if ( cc.GeneralSettings.ClientGUID == null )
                cc.GeneralSettings.ClientGUID = SLM.ClientGUID.ToByteArray();
            // Runs on every change, so a GUID already stored in the configuration replaces the
            // client's current one.
            SLM.ClientGUID = new Guid( cc.GeneralSettings.ClientGUID );
        }

        /// <summary>
        /// Rebuilds the accepted CA names from each certificate's common name, stores them both as
        /// a '|'-joined string in the config and as an array, then saves. A null or empty
        /// collection returns early and leaves the previous list in place.
        /// </summary>
        private void SLM_OnClientCAListChanged( X509Certificate2Collection cal )
        {
            if ( cal == null || cal.Count == 0 )
                return;

            var caStr = new String[cal.Count];
            string caTitles = "";
            int i = 0;

            foreach ( var cert in cal )
            {
                string notes = CertHelper.ExtractCommonName( cert );
                caStr[i++] = notes;
                caTitles += notes + "|";
            }

            CFGFile.GeneralSettings.AcceptableCAs = caTitles;
            SiteCertProvider.AcceptedCAs = caStr;

            CCM.SaveClientCFG(false);
        }

        /// <summary>
        /// Brings AllSites in line with the list: each of the first NumSites entries is updated or
        /// added, then every site whose ID was not in the list is removed. Example: AllSites holds
        /// 1, 2, 3 and the list holds 2, 4, so 2 is updated, 4 added, and 1 and 3 removed.
        /// </summary>
        internal void UpdateSiteList( RIOSSiteList sl )
        {
            List<uint> SitesUpdated = new List<uint>();

            for ( int i = 0; i < sl.NumSites; i++ )
            {
                AllSites.UpdateOrAdd( sl.siteList[i] );
                SitesUpdated.Add( sl.siteList[i].siteID );
            }

            Site[] sObjArray = AllSites.Sites;
            foreach ( var site in sObjArray )
            {
                if ( !SitesUpdated.Exists( i => i == site.SiteID ) )
                    AllSites.RemoveSite( site.SiteID );
            }
        }

        /// <summary>
        /// Stores and applies the new list before picking the logon site, so GetLogonSiteClient
        /// sees the refreshed configuration; the logon model is pointed at that site only when both
        /// CCM and a logon site exist.
        /// </summary>
        void SLM_OnSiteListChanged( RIOSSiteList sl )
        {
            CFGFile.SiteList = sl;
            SLM.RefreshSiteConfig();
            UpdateSiteList( sl );

            LogonSE = SLM.GetLogonSiteClient();

            SLM.SendSiteListToRsControl( sl );
            if ( CCM != null && LogonSE != null )
            {
                CLM.Site = LogonSE.Site;
                CCM.LogonSiteID = LogonSE.SiteID;
                // Certificates are reloaded only for a logon site that uses SSL.
                if ( LogonSE.SSLMode )
                    CLM.RefreshCerts();
            }
        }

        /// <summary>
        /// Swaps in a new configuration but keeps the current site list, then re-applies
        /// certificate and GUID settings through the change handler.
        /// </summary>
        internal void UpdateConfigExceptSiteList( RIOSClientCFG cfg )
        {
            var slist = CCM.CFGFile.SiteList;
            CCM.CFGFile = cfg;
            CCM.CFGFile.SiteList = slist;

            CCM_OnClientConfigChanged( cfg );
        }

        /// <summary>
        /// Unlike the two methods beside it, this replaces the whole configuration, site list
        /// included, before opening the Audio page.
        /// </summary>
        internal void EditAudioConfig( RIOSClientCFG cfg )
        {
            CCM.CFGFile = cfg;
            CCM.ShowConfig( Window_ConfigModel.WindowPage.Audio );
        }

        /// <summary>
        /// Keeps the current site list and opens the Config page; the settings are not re-applied
        /// here.
        /// </summary>
        internal void UpdateAndEditConfig( RIOSClientCFG cfg )
        {
            var slist = CCM.CFGFile.SiteList;
            CCM.CFGFile = cfg;
            CCM.CFGFile.SiteList = slist;

            CCM.ShowConfig( Window_ConfigModel.WindowPage.Config );
        }

        protected virtual void OnPropertyChanged( string propertyName )
        {
            if ( this.PropertyChanged != null )
                this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
        }

        /// <summary>
        /// Read through CCM on each access, so it always reflects the configuration CCM currently
        /// holds.
        /// </summary>
        public RIOSClientCFG CFGFile
        {
            get { return CCM.CFGFile; }
        }

        /// <summary>
        /// SiteClientEventInterface Events
        /// </summary>
        public event DOnSiteMessageReceived OnSiteMessageReceived;
        public event DOnSiteConnectionEvent OnSiteConnectionEvent;
        public event DOnSiteModuleMessageReceived OnSiteModuleMessageReceived;
        public event DOnCloseApplication OnCloseApplication;

        /// <summary>
        /// Assigned from outside; the constructor sets none of these, and CLM is created by
        /// InitLogonModel.
        /// </summary>
        public ClientConfigModel CCM { get; set; }
        public SiteListModel SLM { get; set; }
        public ClientLogonModel CLM { get; set; }

        /// <summary>
        /// Creates a fresh logon model and subscribes to its five events; ShowLogonDialog and
        /// DoLogonToSite rely on CLM being set here first.
        /// </summary>
        internal void InitLogonModel()
        {
            CLM = new ClientLogonModel();
            CLM.OnLogonToSite += DoLogonToSite;
            CLM.OnCancelLogon += CLM_OnCancelLogon;
            CLM.OnLogonCertificateChanged += CLM_OnLogonCertificateChanged;
            CLM.OnShowClientConfig += CLM_OnShowClientConfig;
            CLM.OnShowSiteList += CLM_OnShowSiteList;
        }

        /// <summary>
        /// The chosen certificate name is applied to every site client, and its index is saved so
        /// the next dialog preselects it.
        /// </summary>
        void CLM_OnLogonCertificateChanged( string cert, int certIndex )
        {
            foreach ( var se in SLM.SiteList )
                se.SiteClient.SSLClientCertName = cert;

            CCM.CFGFile.GeneralSettings.SelectedCertIndex = certIndex;
            CCM.SaveClientCFG(false);
        }

        /// <summary>
        /// Fills the dialog with the given credentials and the saved certificate index; with no
        /// logon site configured it tells the user and opens the site list instead.
        /// </summary>
        public void ShowLogonDialog( string user, string pwd )
        {
            CLM.PrimaryLogonUser = user;
            CLM.PrimaryLogonPassword = pwd;
            CLM.SelectedCertIndex = CFGFile.GeneralSettings.SelectedCertIndex;

            var logonSite = SLM.GetLogonSiteClient();
            if ( logonSite != null )
            {
                CLM.CertProvider = LogonSE.SiteClient.CertProvider;
                CLM.ShowLogonDialog( mRiosScreen.OpenGLWindowHandle, logonSite.Site, logonSite.SSLMode, true );
            }
            else
            {
                MessageBox.Show( "Please Check The Site List or Import an RSP Provisioning Profile", "Logon site not Configured", MessageBoxButton.OK );
                SLM.ShowClientSiteList();
            }
        }

        void CLM_OnShowSiteList()
        {
            SLM.ShowClientSiteList();
        }

        void CLM_OnShowClientConfig()
        {
            CCM.ShowConfig( Window_ConfigModel.WindowPage.Config );
        }

        void CLM_OnCancelLogon()
        {
            if ( OnCloseApplication != null )
                OnCloseApplication();
        }

        /// <summary>
        /// Called when the dialog asks to log on. Sets the user and audio codec on the logon site,
        /// saves the config, picks the certificate by the selected index in SSL mode, trims the
        /// credentials and connects. A missing certificate gets a fixed message, any other
        /// exception its own message; both go through SiteClient_ShowLogonError.
        /// </summary>
        public void DoLogonToSite( ClientLogonModel clm )
        {
            SiteClientEntry se = null;

            try
            {
                se = SLM.LogonSiteClient;

                if ( se != null )
                {
                    se.SiteClient.UserName = clm.PrimaryLogonUser;
                    se.SiteClient.AudioCodec = (RIOS_Codecs)CFGFile.AudioSettings.AudioCompression;
                    CCM.SaveClientCFG(false);

                    if ( clm.SSLMode == true )
                    {
                        var tmpCertName = clm.MyCertificateNames[clm.SelectedCertIndex];
                        se.SiteClient.SSLClientCertName = tmpCertName;
                    }
                    clm.PrimaryLogonPassword = clm.PrimaryLogonPassword.Trim();
                    clm.PrimaryLogonUser = clm.PrimaryLogonUser.Trim();

                    // Removing the handler before adding it keeps repeated logon attempts from
                    // subscribing it more than once.
                    se.OnPrimaryLogonAnswer -= LogonSiteClient_OnPrimaryLogonAnswer;
                    se.OnPrimaryLogonAnswer += LogonSiteClient_OnPrimaryLogonAnswer;
                    se.Connect( clm.PrimaryLogonUser, clm.PrimaryLogonPassword, mRiosScreen.OpenGLWindowHandle );
                }
                else
                    ShowLogonErrorMessage( null, "Missing Site Configuration. (1)" );
            }
            catch ( BSCIClient.MissingCertException )
            {
                if ( se == null )
                    SiteClient_ShowLogonError( null, "Missing User Certificate while Attempting to Logon with TLS/SSL." );
                else
                    SiteClient_ShowLogonError( se.SiteClient, "Missing User Certificate while Attempting to Logon with TLS/SSL." );
            }
            catch ( Exception anye )
            {
                if ( se == null )
                    SiteClient_ShowLogonError( null, anye.Message );
                else
                    SiteClient_ShowLogonError( se.SiteClient, anye.Message );
            }
        }

        /// <summary>
        /// Only a primary entry's answer continues the logon: the active site list is sent first,
        /// then secondary sites connect with the same window handle and audio codec.
        /// </summary>
        void LogonSiteClient_OnPrimaryLogonAnswer( SiteClientBase sce )
        {
            SiteClientEntry se = (SiteClientEntry)sce;
            if ( se.IsPrimary )
            {
                SendActiveSiteList( se );
                SLM.ConnectSecondarySites( mRiosScreen.OpenGLWindowHandle, (RIOS_Codecs)CFGFile.AudioSettings.AudioCompression );
            }
        }

        /// <summary>
        /// Builds a CommsAppAssetList command carrying the logon site's asset ID and every
        /// configured site ID, serializes it with protobuf and sends it to the RPI module.
        /// Exceptions are swallowed so that a failure here does not stop the secondary sites from
        /// connecting afterwards.
        /// </summary>
        private void SendActiveSiteList( SiteClientEntry logonSite )
        {
            try
            {
                RPI_Command rpic = new RPI_Command();
                rpic.CmdCode = RPI_CommandCode.CommsAppAssetList;
                rpic.Sender_ID = logonSite.SiteClient.MyAssetID;

                byte[] buffer = null;
                foreach ( var se in SLM.SiteList )
                {
                    rpic.Sites.Add( se.SiteID );
                }

                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                Serializer.Serialize<RPI_Command>( ms, rpic );
                buffer = ms.ToArray();

                logonSite.SiteClient.SendModuleMessage( buffer, RIOSConst.MODULE_RPI );
            }
            catch ( Exception )
            {
            }
        }

        /// <summary>
        /// Read by the error dialog, which binds to this object through its DataContext.
        /// </summary>
        public string LogonErrorMessage { get; set; }
        public string LogonErrorTitle { get; set; }
        void CloseErrorMsg()
        {
        }

        /// <summary>
        /// The title is fixed; when a site client is given, the message is prefixed with its string
        /// form and a separator line. The dialog is modal, centred, topmost and owned by the screen
        /// window.
        /// </summary>
        public void ShowLogonErrorMessage( RIOSSiteClient sc, string Msg )
        {
            LogonErrorTitle = "Connection Failed";
            LogonErrorMessage = Msg;
            if ( sc != null )
                LogonErrorMessage = String.Format( "{0}\n__________________________________________\n\n{1}", sc, Msg );

            var lemWnd = new Window_LogonErrorMessage() { WindowStartupLocation = WindowStartupLocation.CenterScreen, Topmost = true, DataContext = this };
            WindowInteropHelper wih = new WindowInteropHelper( lemWnd );
            wih.Owner = mRiosScreen.OpenGLWindowHandle.Handle;
            lemWnd.ShowDialog();
        }

        /// <summary>
        /// A logon-site error shows the dialog and reopens logon with empty credentials; an error
        /// on another site is only logged and that site disconnected; with no site the dialog alone
        /// is shown.
        /// </summary>
        public void SiteClient_ShowLogonError( RIOSSiteClient sc, string s )
        {
            if ( sc != null )
            {
                if ( sc.IsLogonSite == true )
                {
                    ShowLogonErrorMessage( sc, s );
                    ShowLogonDialog( "", "" );
                }
                else
                {
                    Log.WriteError( "BSCIC", string.Format( "Logon Error. Site: {0} - {1}", sc.ToString(), s ) );
                    sc.Disconnect();
                }
            }
            else
                ShowLogonErrorMessage( null, s );
        }

        /// <summary>
        /// Location reporting is changed only for the logon site and only when a GPS interval is
        /// set; it is switched on for a non-zero asset ID and off for 0.
        /// </summary>
        public void SiteClient_OnMyAssetIDChanged( RIOSSiteClient sc, uint assetID )
        {
            if ( CFGFile.GeneralSettings.GPSReportInterval != 0 && sc.IsLogonSite == true )
                sc.SetReportLocation( assetID != 0 );

            if ( OnMyAssetIDChanged != null )
            {
                OnMyAssetIDChanged( sc, assetID );
            }
        }

        public void SiteClient_OnSiteModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] buffer)
        {
            if(OnSiteModuleMessageReceived != null)
                OnSiteModuleMessageReceived(sc, mm, buffer);
        }

        /// <summary>
        /// A logon site that drops while neither logging in nor logged in reports asset ID 0, so
        /// listeners clear their asset.
        /// </summary>
        public void SiteClient_SiteConnectedEvent( RIOSSiteClient sc, ClientConnectionState cstate )
        {
            if ( sc.IsLogonSite == true && cstate == ClientConnectionState.stDisconnected && sc.BSCIC.LoggingIn == false && sc.BSCIC.LoggedIn == false )
            {
                if ( OnMyAssetIDChanged != null )
                {
                    OnMyAssetIDChanged( sc, 0 );
                }
            }

            // States without a mapping keep -1.
            int iCode = -1;
            switch ( cstate )
            {
                case ClientConnectionState.stConnected:
                    iCode = (int)(SITE_CON_EVENT.SITE_CON_EVENT_CONNECTED);
                    break;

                case ClientConnectionState.stConnecting:
                    iCode = (int)(SITE_CON_EVENT.SITE_CON_EVENT_CONNECTING);
                    break;

                case ClientConnectionState.stLoggedIn:
                    iCode = (int)(SITE_CON_EVENT.SITE_CON_EVENT_LOGGED_IN);
                    break;

                case ClientConnectionState.stDisconnected:
                    iCode = (int)(SITE_CON_EVENT.SITE_CON_EVENT_DISCONNECTED);
                    break;

                case ClientConnectionState.stFailureNoRetry:
                    iCode = (int)(SITE_CON_EVENT.SITE_CON_EVENT_ERROR);
                    break;
            }

            // The screen is told only when the reported state differs from the client's current
            // ConnectionState and has a mapping; OnSiteConnectionEvent is raised in every case,
            // with -1 possible.
            if ( sc.BSCIC.ConnectionState != cstate && iCode != -1 )
                RiosScreen.RC_SiteConnectionEvent( sc.SiteID, iCode );

            if ( OnSiteConnectionEvent != null )
                OnSiteConnectionEvent( sc.SiteID, iCode );
        }

        public void SiteClient_OnSiteMessageReceived( RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer )
        {
            if ( OnSiteMessageReceived != null )
                OnSiteMessageReceived( sc, mcode, buffer );
        }

        /// <summary>
        /// After the site list model records the new site ID, the logon is run again with the
        /// current logon model.
        /// </summary>
        public void SiteClient_OnSiteIDChanged( RIOSSiteClient sc, TBSCI_LogonAns ans )
        {
            SLM.OnSiteIDChanged( sc, ans );

            DoLogonToSite( CLM );
        }

        /// <summary>
        /// True when at least one site entry is primary; an empty list gives false.
        /// </summary>
        private bool CanSaveSites()
        {
            foreach ( var se in SLM.SiteList )
                if ( se.IsPrimary == true ) return true;

            return false;
        }

        internal void NetRemoved( object sender, NetsEventArgs e )
        {
        }
        internal void NetChanged( object sender, NetsEventArgs e )
        {
        }
        /// <summary>
        /// Ignored until there is a logon site with a non-zero asset ID. When the net's first
        /// member is this client's asset, the net ID is stored in the field for its ring type;
        /// other types are ignored. The net is expected to have at least one member.
        /// </summary>
        internal void NetAdded( object sender, NetsEventArgs e )
        {
            if ( LogonSE == null )
                return;

            var rs = LogonSE.SiteClient;
            if ( rs.MyAssetID == 0 )
                return;

            Net net = e.Net;
            bool isTX = ( e.Net.net_members[0].CPPID == rs.MyAssetID ) ? true : false;

            if ( isTX == true )
            {
                switch ( net.net_type )
                {
                    case NetType.RC_ASSET_FLAG_RING:
                        rs.MyRXNetID = net.net_id;
                        break;
                    case NetType.RC_GROUP_FLAG_RING:
                        rs.MyGRXNetID = net.net_id;
                        break;
                    case NetType.RC_LFD_FLAG_RING:
                        rs.MyLFDNetID = net.net_id;
                        break;
                    case NetType.RC_MULTI_FLAG_RING:
                        rs.MyVRXNetID = net.net_id;
                        break;
                }
            }
        }

        /// <summary>
        /// Serializes the operation with protobuf and sends it to the UDB module of the logon site
        /// ID held by AllSites.
        /// </summary>
        internal void SendToUDB( UDBOperation msg )
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            Serializer.Serialize<UDBOperation>( ms, msg );

            SendModuleMessage( ms.ToArray(), (uint)AllSites.LogonSiteID, RIOSConst.MODULE_UDB );
        }

        /// <summary>
        /// Same path as SendToUDB, but for the CONFIG module.
        /// </summary>
        internal void SendToCONFIG(ConfigCommand cCmd)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            Serializer.Serialize<ConfigCommand>(ms, cCmd);

            SendModuleMessage(ms.ToArray(), (uint)AllSites.LogonSiteID, RIOSConst.MODULE_CONFIG);
        }

        /// <summary>
        /// Routes a module message by site ID; an unknown ID is only logged.
        /// </summary>
        public void SendModuleMessage( byte[] msgdata, uint siteID, uint moduleID )
        {
            var se = SLM.FindSiteById(siteID);
            if ( se != null )
                se.SiteClient.SendModuleMessage( msgdata, moduleID );
            else
                Log.WriteDebug( ls, "Failed to located a SiteClient for SiteID " + siteID.ToString() );
        }

        /// <summary>
        /// Disconnects each configured site entry in turn.
        /// </summary>
        public void DisconnectAll()
        {
            foreach(var s in SLM.SiteList)
            {
                s.Disconnect();
            }
        }

        public event DOnMyAssetIDChanged OnMyAssetIDChanged;

        /// <summary>
        /// Set only in SLM_OnSiteListChanged, so it stays null until the first site-list change.
        /// </summary>
        public SiteClientEntry LogonSE { get; private set; }
        public RIOSUserRecord LogonUserRecord { get; set; }

        internal void OnGlobalConfigUpdate( RIOSSiteClient sc, RIOSGlobalConfig conf )
        {
            SLM.OnGlobalConfigUpdate( sc, conf );
        }

        /// <summary>
        /// Prepares the tool for the given site in RIOSLiteSites storage mode, but opens the editor
        /// only when both user name and password are non-empty; with no logon entry the certificate
        /// name is null.
        /// </summary>
        public void ShowSiteConfigEditor( RIOSLiteSite rs )
        {
            if ( mGlobalConfigTool == null )
            {
                mGlobalConfigTool = new GlobalConfigTool( gcm.AllConfig );
            }

            mGlobalConfigTool.InitModel( rs, SiteCertProvider.CertStorageMode.RIOSLiteSites );
            if ( CLM.PrimaryLogonUser != "" && CLM.PrimaryLogonPassword != "" )
            {
                mGlobalConfigTool.GCONFIG.SSLClientCertName = LogonSE?.SiteClient.SSLClientCertName;
                mGlobalConfigTool.ShowSiteConfigEditor( rs, CLM.PrimaryLogonUser, CLM.PrimaryLogonPassword );
            }
        }

        /// <summary>
        /// An existing tool is reused, so riosGlobalConfig matters only when the tool is first
        /// created here; without a logon entry the user is asked to log on first.
        /// </summary>
        public void ShowGlobalConfigTool( RIOSGlobalConfig riosGlobalConfig )
        {
            if ( mGlobalConfigTool == null )
            {
                mGlobalConfigTool = new GlobalConfigTool( riosGlobalConfig );
            }

            if ( LogonSE != null )
            {
                SiteCertProvider.CertStorageMode CertMode = (SiteCertProvider.CertStorageMode)CFGFile.GeneralSettings.CertStoreMode;
                mGlobalConfigTool.GCONFIG.CLM.PrimaryLogonUser = CLM.PrimaryLogonUser;
                mGlobalConfigTool.GCONFIG.CLM.PrimaryLogonPassword = CLM.PrimaryLogonPassword;
                mGlobalConfigTool.GCONFIG.SSLClientCertName = LogonSE.SiteClient.SSLClientCertName;
                mGlobalConfigTool.ShowGlobalConfig( LogonSE.SiteClient.Site, CertMode );
            }
            else
                MessageBox.Show( "Please logon to a RIOS Site before running Global Config." );
        }

        /// <summary>
        /// Closes the tool's window if one was created; the tool itself is kept for later reuse.
        /// </summary>
        public void HideGlobalConfigTool()
        {
            if ( mGlobalConfigTool != null )
            {
                mGlobalConfigTool.CloseGlobalConfig();
            }
        }
    }
}
