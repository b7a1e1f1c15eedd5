/*
 * Runs the client workstation application: it owns the RIOS client, subscribes to its events, and
 * routes site (BSCI) messages, module messages and local RSCP messages to the applets (channels,
 * chat, file transfer, GPS, video, control heads, transmission log, scheduled transmissions) and
 * to three audio playback paths. The constructor sets up logging and probes the assembly's types.
 * OnStartup then builds the shared asset registry, preferences, controllers and playback
 * controllers before ConnectClient creates and initializes the client, the PTT controls and the
 * RSCP client. The static registries AllNets, AllSites and MsgService are shared with the applets.
 * Because shutdown mode is explicit, the application ends only through CloseApplication or
 * LaunchUpdater.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Device;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using PELDATRA;
using PELDATRA.Audio;
using PELDATRA.Channels;
using PELDATRA.ControlHeads;
using PELDATRA.MapCollab;
using PELDATRA.RIOSClient;
using PELDATRA.TransmissionLog;
using PELDATRA.Admin;
using PELDATRA.VideoView;
using bradavan.rios.sw;
using BradaVan.Global.Crypto;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHW.GpsView;
using BradaVan.RIOS.CHW.VideoView;
using Loading = BradaVan.RIOS.CHW.VideoView.Loading;
using BradaVan.RIOS.MelraVia;
using BradaVan.RIOS.CHWChat;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.WindowSystem;
using BradaVan.RIOS.CHWSTRAN;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using System.ComponentModel;
using System.Windows.Forms;
using Vlc.DotNet.Core;
using Vlc.DotNet.Forms;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.Audio;
using BradaVan.RIOS.CHWCommon;
using System.Windows.Threading;
using ProtoBuf;
using BradaVan.RIOS.CHWCommon.Nets;
using bradavan.rios;
using bradavan.rios.config;
using bradavan.rios.fts;
using bradavan.rios.gps;
using PELDATRA.Channels.Model;
using BradaVan.RIOS.CHWCommon.Utilities;
using BradaVan.Common.Audio.Utils;
using bradavan.video.relay;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Created in ConnectClient, and every site, module and RSCP event reaches this class
        /// through its events, so it must exist before any of those handlers run.
        /// </summary>
        public RIOSClient mRIOSClient;
        /// <summary>
        /// Source tag passed to most Log calls in this class.
        /// </summary>
        static string ls = "CHWApp";

        /// <summary>
        /// Copied from mRiosScreen.UseNAudioApi once InitClient succeeds, and handed to each of the
        /// three PTTControl instances when they are created.
        /// </summary>
        private bool m_usingNAudio;

        /// <summary>
        /// Three separate PTT controls, each fed by its own AudioPlaybackController: the main one
        /// for single-net audio and PTT recording, one for the Both mixer stream and one for
        /// instant-recall playback.
        /// </summary>
        private PTTControl mPTTCtrl;
        private PTTControl mPTTCtrlForBothMixer;
        private PTTControl mPTTCtrlForInstantRecall;

        //Version 2.0 Modification ---- Start
        public uint pttEventStatus = 0;
        /// <summary>
        /// 0 plays Left and Right streams on both speakers, 1 keeps each on its own side;
        /// RSCP_SETAUDIOMODE sets it, and with any other value HandleAudioMessageBlocks drops Left
        /// and Right blocks.
        /// </summary>
        public uint audioModeMonoStereo = 0;
        /// <summary>
        /// The three volume levels start at 1 and are replaced only by ChangeVolumeLevel, which
        /// also pushes them to all three PTT controls.
        /// </summary>
        public uint volumeLevelFirst = 1;
        public uint volumeLevelSecond = 1;
        public uint volumeLevelThird = 1;
        public ClientAudioSettings testAudioSetting;
        /// <summary>
        /// Kept in step with the asset changes in AllAssets_MyAssetChanged; the two net-membership
        /// helpers compare net member CPPIDs against it.
        /// </summary>
        private uint mMyAssetId;
        //Version 2.0 Modification ---- End

        private RiosScreen mRiosScreen;

        /// <summary>
        /// Created in ConnectClient with a 5 ms interval at Input priority on this dispatcher, and
        /// its tick calls mRiosScreen.Idle; the field holds the reference to the timer.
        /// </summary>
        DispatcherTimer m_scrTimer;

        private BSCIMsg_Handler mBSCIHandler;
        /// <summary>
        /// Pins each buffer that BSCIMsg_ToRSControl passes to native code; the same field is
        /// reused for every message and freed after each call.
        /// </summary>
        private GCHandle gcHandle;

        /// <summary>
        /// Created and disposed only by LaunchChannels, so it is null whenever channels are
        /// disabled in the global configuration.
        /// </summary>
        ChannelController m_channelController;

        /// <summary>
        /// Messages it sends go through m_client_OnSendRSCPMessage to RiosScreen.SendRSCPMessage;
        /// the GPS, video and file-transfer applets receive this same instance.
        /// </summary>
        RSCPClient m_client;
        FTSManager m_ftsManager;
        ChatController m_chatClient;
        TransmissionLogVM m_transmissionLogVM;
        ControlHeadController m_controlHeadController;
        /// <summary>
        /// Created here but connected only on the first video viewer launch; module results reach
        /// it through the cast in the VideoRecordingApplet case.
        /// </summary>
        IDBVideoBase mDBVideo = new DBVideoRecorderClient();

        ClientModules mClientModules;


        /// <summary>
        /// Set at the top of OnStartup.
        /// </summary>
        private static App m_instance;
        private AllChannels m_allChannels;

        private AllAssets m_allAssets;

        /// <summary>
        /// Maps a session Guid to its GPSViewer; being a ListDictionary, its values are untyped and
        /// are cast to GPSViewer where read.
        /// </summary>
        private ListDictionary m_gpsWindows = new ListDictionary();
        /// <summary>
        /// One container per video session Guid; an entry is added on launch and removed when that
        /// container closes.
        /// </summary>
        private Dictionary<Guid, VideoViewerContainer> m_videoViewerWindows = new Dictionary<Guid, VideoViewerContainer>();

        /// <summary>
        /// Defaults only: RSCPMsg_VideoViewerLaunch overwrites every one of these video settings
        /// from the client video configuration before they are used.
        /// </summary>
        string m_videoDBIP = "127.0.0.1";
        string m_videoDBName = "video";
        string m_videoDBUser = "sa";
        string m_videoDBPass = "";
        string m_videoFolder = ".\u000Bideo";
        int m_videoReconnect = 20;
        bool m_videoDBEnabled = true;
        uint m_videoMaxFrameRate;

        ChannelsPreferences m_channelsPreferences;
        AssetControlHeadPreferences _mAssetControlHeadPreferences;

        /// <summary>
        /// Created hidden and minimized in OnStartup; ConnectClient shows it only when no native
        /// OpenGL window handle exists, and closing it ends the application.
        /// </summary>
        CRIOSClientWin mainWindow;

        /// <summary>
        /// Each controller's callback hands its finished stereo buffer to the matching PTT
        /// control's player; HandleAudioMessageBlocks and HandleInstantReplayAudioBlock choose
        /// which controller gets each block.
        /// </summary>
        AudioPlaybackController m_audioPlaybackController;
        AudioPlaybackController m_audioPlaybackControllerBothMixer;
        AudioPlaybackController m_audioPlaybackControllerInstantRecall;

        /// <summary>
        /// Private constructor that prepares logging, then loads every type of this assembly so
        /// that missing dependency assemblies are reported in the log at start-up rather than when
        /// the first feature that needs them runs.
        /// </summary>
        private App() {
            // Logging must be set up first because the exception handler and the type probe below
            // both write to the log.
            Log.SetLogDirectoryToAppData("RIOSClient");
            Log.AddDebugSource("RIOSClient");
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            
            // GetTypes throws ReflectionTypeLoadException when any type's dependencies cannot be
            // loaded; the loader exceptions are collected into one log entry and start-up
            // continues anyway.
            try {
                //see if any of our custom assemblies are not in the current directory on start-up.
                Assembly.GetAssembly(this.GetType()).GetTypes();
            } catch(ReflectionTypeLoadException tlex) {
                //Note: If this break, check the ReflectionTypeLoadException's LoaderException array.

                StringBuilder sb = new StringBuilder();
                // Each loader exception adds its message, the fusion log when it is a
                // FileNotFoundException that has one, and a blank separator line.
                foreach(Exception exSub in tlex.LoaderExceptions) {
                    sb.AppendLine(exSub.Message);
                    if(exSub is FileNotFoundException) {
                        FileNotFoundException exFileNotFound = exSub as FileNotFoundException;
                        if(!string.IsNullOrEmpty(exFileNotFound.FusionLog)) {
                            sb.AppendLine("Fusion Log:");
                            sb.AppendLine(exFileNotFound.FusionLog);
                        }
                    }
                    sb.AppendLine();
                }
                string errorMessage = sb.ToString();
                Log.WriteError(ls, errorMessage);
            }
        }

        /// <summary>
        /// Finalizer: tears down the singleton map and the log when the App object is collected.
        /// </summary>
        ~App() {
            BradaVan.ZenleMex.SingletonSyMap.Deinitialize();
            Log.Destroy();
        }

        /// <summary>
        /// Logs every unhandled exception with its terminating flag; a message box with message and
        /// stack trace appears only when the process is terminating and the exception object is an
        /// Exception.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            Exception ex = e.ExceptionObject as Exception;
            Log.WriteException(ls, ex);
            Log.WriteError(ls, "IsTerminating: " + e.IsTerminating.ToString());

            if(e.IsTerminating && ex != null) {
                System.Windows.MessageBox.Show("Message: " + ex.Message + "\r\n" + "Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Marshals Shutdown onto the UI dispatcher with Invoke, so the native screen, the RIOS
        /// client or a window event can call it from any thread; it is required because OnStartup
        /// sets ShutdownMode to OnExplicitShutdown.
        /// </summary>
        private void CloseApplication() {
            Log.WriteDebug("CHW", "CHW calling CloseApplication().");
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                (Action)delegate () {
                    System.Windows.Application.Current.Shutdown();
                });
        }

        /// <summary>
        /// Subscribes Current_Exit before shutting down, so the updater process starts only once
        /// the application's Exit event fires.
        /// </summary>
        private void LaunchUpdater() {
            System.Windows.Application.Current.Exit += Current_Exit;
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                (Action)delegate () {
                    System.Windows.Application.Current.Shutdown();
                });
        }

        private void Current_Exit(object sender, ExitEventArgs e) {
            Log.WriteDebug("CHW", "CHW Launching Client Updater ...");
            // Starts UPDATE.EXE from the client's application-data folder; nothing waits for it.
            System.Diagnostics.Process.Start(BradaVanFolders.AppDataRiosClientFileName("UPDATE.EXE"));
        }

        /// <summary>
        /// The low 16 bits of the CPPID hold the port. With CPPID 0x00030000 the port is 0, so
        /// channels are disposed, the logon site's scheduled-transmission window is closed and the
        /// RUM data is cleared; with 0x00030007 the port is 7 and the file-transfer manager gets
        /// the new ID instead. In both cases the logon site client and mMyAssetId get the new
        /// CPPID.
        /// </summary>
        private void AllAssets_MyAssetChanged(object sender, AssetsEventArgs e) {
            if((e.AssetID.CPPID & 0xFFFF) == 0) //Port number is 0.
            {
                LaunchChannels(false);
                WindowManager.CloseWindow("ST" + AllSites.LogonSiteID);
                
                mClientModules?.RUM.ClearAllData();
            } else //There is a port number (correct) for this asset id:
            {
                m_ftsManager.OnMyAssetIDChanged(e.AssetID.CPPID, mRIOSClient.LogonSE);
            }

            if(mRIOSClient.SLM.GetLogonSiteClient() != null)
                mRIOSClient.SLM.LogonSiteClient.SiteClient.MyAssetID = e.AssetID.CPPID;

            mMyAssetId = e.AssetID.CPPID; //Version 2.0 Modification
        }

        /// <summary>
        /// Newline-separated error messages from RegisterDataSteadComponents; each registration
        /// attempt resets it before adding messages.
        /// </summary>
        public string DatasteadRegistrationErrors { get; private set; }

        /// <summary>
        /// Builds a ChannelController over mock channels and assets with asset ID 1000 and returns
        /// true whatever the controller does.
        /// </summary>
        private Boolean TestChannels() {
            ChannelsPreferences cPref = new ChannelsPreferences();
            AllAssetsMock assets = new AllAssetsMock();
            ChannelController cc = new ChannelController(new AllChannelsMock(new AssetID(1000), cPref, assets), assets, cPref, m_controlHeadController, m_transmissionLogVM);

            return true;

        }

        /// <summary>
        /// Order matters: assets, playback controllers, preferences, control heads, chat and
        /// transmission log must exist before ConnectClient, because its handlers and the channel
        /// controller use them.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e) {
            m_instance = this;
            base.OnStartup(e);

            // The main window starts minimized and out of the taskbar; with explicit shutdown
            // mode, closing other windows never ends the application, only MainWindow_Closed or
            // CloseApplication do.
            mainWindow = new CRIOSClientWin();
            mainWindow.ShowInTaskbar = false;
            mainWindow.Closed += MainWindow_Closed;
            mainWindow.WindowState = WindowState.Minimized;
            Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            Log.WriteNormal(ls, "-----------------------------------------------------------");
            Log.WriteNormal(ls, "CHW Startup");

            //Version 2.1 : Legacy Mapcollab integraion
            MapCollabTeams.Init();
            CHWHelper.MoveOldFiles();
            //Version 2.1 : Legacy Mapcollab integraion

            m_allAssets = new AllAssets {};

            

            // The PTT controls are created later in ConnectClient, so the null-conditional calls
            // drop any audio that arrives before they exist instead of throwing.
            m_audioPlaybackController = new AudioPlaybackController((byte[] stereoBuffer) => {
                mPTTCtrl?.CAC.Player.PlayAudioSamples(stereoBuffer);
            });

            m_audioPlaybackControllerBothMixer = new AudioPlaybackController((byte[] stereoBufferForBoth) => {
                mPTTCtrlForBothMixer?.CAC.Player.PlayAudioSamples(stereoBufferForBoth);
            });

            m_audioPlaybackControllerInstantRecall = new AudioPlaybackController((byte[] stereoBufferInstantRecall) => {
                // Instant-recall audio plays through the separate CACInstantRecall player, not the
                // regular one.
                mPTTCtrlForInstantRecall?.CACInstantRecall.PlayerInstantRecall.PlayAudioSamples(stereoBufferInstantRecall);
            });

            // Subscribed before any site can report an asset ID, so the first asset change is
            // never missed.
            m_allAssets.MyAssetChanged += AllAssets_MyAssetChanged;

            m_channelsPreferences = new ChannelsPreferences();

           

            _mAssetControlHeadPreferences = new AssetControlHeadPreferences();
            m_controlHeadController = new ControlHeadController(m_allAssets, _mAssetControlHeadPreferences);

            m_chatClient = new ChatController(m_allAssets);
            // Outgoing chat data is sent as a ChatApplet module message to the logon site through
            // chat_SendDataRequested.
            m_chatClient.SendDataRequested += chat_SendDataRequested;

            //Version 2.0 : Legacy Transmission Log Integraion
            if(m_transmissionLogVM == null) {
                // Created once and shared with every later channel controller and the transmission
                // log window.
                m_transmissionLogVM = new TransmissionLogVM(m_allAssets);
            }
            //Version 2.0 : Legacy Transmission Log Integraion

            ConnectClient(e.Args);
        }

        /// <summary>
        /// Closing the main window ends the whole application.
        /// </summary>
        private void MainWindow_Closed(object sender, EventArgs e) {
            OnWpdfCloseApplication();
        }

        //Version 2.0 : Start
        private void OnWpdfCloseApplication() {
            CloseApplication();
        }

        //Version 2.0 : End

        //Version 2.0 : Start
        public bool IsAdministrator() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Checks whether the current Windows identity is in the built-in Administrator role.
            return principal.IsInRole(WindowsBuiltInRole.Administrator); //IsAdmin : true -> user runs as administrator, false -> user does not run as administrator

        }
        //Version 2.0 : End

        private void RegisterDataSteadComponents() {
            // Registers the x86 DirectShow filter named by dsAXVersion from the
            // VideoView\DirectShowFilter\x86 folder beside the executing assembly, running
            // regsvr32 silently with /s; on a 64-bit system the x64 copy is registered afterwards
            // the same way.
            string dsAXVersion = "Datastead_rtsp2.6.ax";
            try {
                Process proc = new Process();
                proc.StartInfo.FileName = "regsvr32.exe";
                proc.StartInfo.Arguments = "\"" + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\VideoView\\DirectShowFilter\\x86\\" + dsAXVersion + "\" /s";
                Log.WriteNormal(ls, "Registering " + proc.StartInfo.Arguments);
                DatasteadRegistrationErrors = "";
                // A failed start only records a message; the method still goes on to wait for and
                // inspect the process.
                if(!proc.Start()) {
                    string message = String.Format("Failed to register {0} !", dsAXVersion);
                    Log.WriteError(ls, message);
                    DatasteadRegistrationErrors += message;
                    DatasteadRegistrationErrors += "\n";
                }

                // Waits at most 10000 ms (10 seconds) for regsvr32 before recording a time-out.
                if(!proc.WaitForExit(10000)) {
                    string message = String.Format("Time out when registering {0} !", dsAXVersion);
                    Log.WriteError(ls, message);
                    DatasteadRegistrationErrors += message;
                    DatasteadRegistrationErrors += "\n";
                }

                // Any nonzero regsvr32 exit code is reported with its value.
                if(proc.ExitCode != 0) {
                    string message = String.Format("Failed when registering {0} with code {1} !", dsAXVersion, proc.ExitCode);
                    DatasteadRegistrationErrors += message;
                    DatasteadRegistrationErrors += "\n";
                    Log.WriteError(ls, message);
                }
            }
            catch(Exception ex) {
                // Exceptions are logged and shown as a warning box, then the x64 registration
                // still runs.
                Log.WriteException(ls, ex);
                System.Windows.Forms.MessageBox.Show(String.Format("Error registering {0}. Error: {1}", dsAXVersion, ex.Message), "Video", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if(Environment.Is64BitOperatingSystem) {
                dsAXVersion = "Datastead_rtsp2.6.ax";
                try {
                    Process proc = new Process();
                    proc.StartInfo.FileName = "regsvr32.exe";
                    proc.StartInfo.Arguments = "\"" + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\VideoView\\DirectShowFilter\\x64\\" + dsAXVersion + "\" /s";
                    Log.WriteNormal(ls, "Registering " + proc.StartInfo.Arguments);
                    // Reset again here, so on a 64-bit system the property holds only messages
                    // from this second registration.
                    DatasteadRegistrationErrors = "";
                    if(!proc.Start()) {
                        string message = String.Format("Failed to register {0} !", dsAXVersion);
                        Log.WriteError(ls, message);
                        DatasteadRegistrationErrors += message;
                        DatasteadRegistrationErrors += "\n";
                    }

                    if(!proc.WaitForExit(10000)) {
                        string message = String.Format("Time out when registering {0} !", dsAXVersion);
                        Log.WriteError(ls, message);
                        DatasteadRegistrationErrors += message;
                        DatasteadRegistrationErrors += "\n";
                    }

                    if(proc.ExitCode != 0) {
                        string message = String.Format("Failed when registering {0} with code {1} !", dsAXVersion, proc.ExitCode);
                        DatasteadRegistrationErrors += message;
                        DatasteadRegistrationErrors += "\n";
                        Log.WriteError(ls, message);
                    }
                }
                catch(Exception ex) {
                    Log.WriteException(ls, ex);
                    System.Windows.Forms.MessageBox.Show(String.Format("Error registering {0}. Error: {1}", dsAXVersion, ex.Message), "Video", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Builds the RIOS client and attaches all its handlers before InitClient. If InitClient
        /// fails the application closes and this method returns before the PTT controls, FTS
        /// manager, BSCI handler, timer and RSCP client are created.
        /// </summary>
        private void ConnectClient(string[] Args) {
            mRiosScreen = new RiosScreen();
            mRiosScreen.OnShutDownRequest += m_scr_OnShutDownRequest;
            mRIOSClient = new RIOSClient(mRiosScreen);
            mRIOSClient.CCM = new ClientConfigModel(m_allAssets);
            // Starts watching audio devices; device changes come back through DeviceStateChanged,
            // which re-initializes audio on the new device.
            mRIOSClient.CCM.StartAudioDeviceMonitor();
            mRIOSClient.CCM.CCM_ShowServerConfig += CCM_CCM_ShowServerConfig;
            mRIOSClient.CCM.CCM_ShowFTSClient += CCM_CCM_ShowFTSClient;
            mRIOSClient.SLM = new SiteListModel();
            mRIOSClient.SLM.OnEditSiteConfig += mRIOSClient.ShowSiteConfigEditor;
            mRIOSClient.CCM.ServerMode = false;
            mClientModules = new ClientModules(mRIOSClient);
            mClientModules.OnClientGlobalConfig += m_configCtrl_OnClientGlobalConfig;
            mRIOSClient.InitLogonModel();
            mRIOSClient.OnRSCPMessage += RSCP_HandleReceivedMessages;
            mRIOSClient.OnMediaSessionControl += MRIOSClient_OnMediaSessionControl;
            mRIOSClient.CCM.OnSelectLogonSite += mClientModules.OnSelectLogonSite;
            mRIOSClient.CCM.OnConfChange += CFGFile_Changed;
            mRIOSClient.CCM.OnDevStateChanged += DeviceStateChanged;
            mRIOSClient.OnSiteModuleMessageReceived += ConfModel_OnSiteModuleMessageReceived;
            mRIOSClient.OnSiteConnectionEvent += ConfModel_OnSiteConnectionEvent;
            mRIOSClient.OnSiteMessageReceived += ConfModel_OnSiteMessageReceived;
            mRIOSClient.OnMyAssetIDChanged += ConfModel_OnMyAssetIDChanged;
            mRIOSClient.OnCloseApplication += AppCtrl_OnCloseApplication;
            m_allChannels = new AllChannels(m_channelsPreferences, m_allAssets);
            // Changes to the static net registry are forwarded to the RIOS client.
            AllNets.NetAdded += mRIOSClient.NetAdded;
            AllNets.NetRemoved += mRIOSClient.NetRemoved;
            AllNets.NetChanged += mRIOSClient.NetChanged;

            // Exact, case-sensitive match on a command-line argument: launching with the argument
            // noupdate makes noUpdate true.
            bool noUpdate = Array.IndexOf(Args, "noupdate") != -1;
            if(!mRIOSClient.InitClient(mainWindow, noUpdate)) {
                CloseApplication();
                return;
            }

            // Read only after InitClient succeeds; the same flag decides BSCI message forwarding
            // and audio re-initialization after logon.
            m_usingNAudio = mRiosScreen.UseNAudioApi;
            mPTTCtrl = new PTTControl(m_usingNAudio);
            mPTTCtrlForBothMixer = new PTTControl(m_usingNAudio);
            mPTTCtrlForInstantRecall = new PTTControl(m_usingNAudio);
            m_ftsManager = new FTSManager(m_allAssets);
            mBSCIHandler = new BSCIMsg_Handler(mRiosScreen);
            // Calls mRiosScreen.Idle every 5 ms on the UI dispatcher at Input priority.
            m_scrTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(5), DispatcherPriority.Input, (object s, EventArgs ee) => {
                mRiosScreen.Idle();
            }, this.Dispatcher);

            m_client = new RSCPClient();
            // MsgService and the PTT controls start without a logon site client;
            // ConfModel_OnMyAssetIDChanged sets it once the logon site reports this client's asset
            // ID.
            MsgService.RscpClient = m_client;
            MsgService.LogonSiteClient = null;
            MsgService.PTTCtrl = mPTTCtrl;
            MsgService.PTTCtrlForBothMixer = mPTTCtrlForBothMixer;
            MsgService.PTTCtrlForInstantRecall = mPTTCtrlForInstantRecall;
            mPTTCtrl.LogonSiteClient = null;
            mPTTCtrlForBothMixer.LogonSiteClient = null;
            mPTTCtrlForInstantRecall.LogonSiteClient = null;
            MsgService.OnSendModuleMessage += MsgService_OnSendModuleMessage;
            // BSCI messages from MsgService reach the sites only in NAudio mode.
            if(mRiosScreen.UseNAudioApi) {
                MsgService.OnSendBSCIMessage += MsgService_OnSendBSCIMessage;
            }
            MsgService.OnLaunchFTSRequest += MsgService_OnLaunchFTSRequest;
            m_client.OnSendRSCPMessage += m_client_OnSendRSCPMessage;

            // When a logon site client already exists, user administration, the updater relaunch,
            // update progress and the file-transfer manager are pointed at it now.
            if(mRIOSClient.SLM.GetLogonSiteClient() != null) {
                RIOSSiteClient sc = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
                mClientModules.RUM.LogonSiteClient = sc;
                sc.BSCIC.OnRelaunchForUpdate += LaunchUpdater;
                sc.BSCIC.OnBSCIUpdateProgress += BSCIC_OnBSCIUpdateProgress;
                m_ftsManager.SSLMode = sc.SSLMode;
                m_ftsManager.SiteClient = sc;
            }

            MainWinModel mainWinModel = new MainWinModel();
            mainWinModel.RC = mRIOSClient;
            mainWindow.DataContext = mainWinModel;

            // A zero native OpenGL window handle makes the WPF main window the visible window:
            // normal state, centered and shown in the taskbar.
            if(mRiosScreen.OpenGLWindowHandle.Handle.ToInt32() == 0) {
                mainWindow.WindowState = WindowState.Normal;
                mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                mainWindow.ShowInTaskbar = true;
                mainWindow.Show();
            }

            // Opens the logon dialog with empty values; the rest of the session is driven by the
            // events attached above.
            mRIOSClient.ShowLogonDialog("", "");
        }

        /// <summary>
        /// Ignored when the file-transfer manager was never created.
        /// </summary>
        private void MsgService_OnLaunchFTSRequest(FTS_TransRequest req, Notification_Message nm) {
            if(m_ftsManager != null) {
                m_ftsManager.OpenFTSRequest(req, nm);
            }
        }

        private void CCM_CCM_ShowFTSClient() {
            m_ftsManager.ShowV2FileTransfer();
        }

        private void CCM_CCM_ShowServerConfig() {
            mRIOSClient.ShowSiteConfigEditor(mRIOSClient.LogonSE.Site);
        }

        //Version 2.0 : Start
        public void InitNAudioClient(string deviceId = "", string deviceName = "") {
            mPTTCtrl.InitAudioClient(mRIOSClient.CFGFile.AudioSettings, deviceId, deviceName);
            mPTTCtrlForBothMixer.InitAudioClient(mRIOSClient.CFGFile.AudioSettings, deviceId, deviceName);
            mPTTCtrlForInstantRecall.InitAudioClient(mRIOSClient.CFGFile.AudioSettings, deviceId, deviceName);
        }
        //Version 2.0 : End

        //Version 2.0 : Start
        public void ChangeVolumeLevel(uint levelOne, uint levelTwo, uint levelthree) {
            volumeLevelFirst = levelOne;
            volumeLevelSecond = levelTwo;
            volumeLevelThird = levelthree;
            mPTTCtrl.changeVolumeLevelForPlayerAndRecorder(levelOne, levelTwo, levelthree);
            mPTTCtrlForBothMixer.changeVolumeLevelForPlayerAndRecorder(levelOne, levelTwo, levelthree);
            mPTTCtrlForInstantRecall.changeVolumeLevelForPlayerAndRecorder(levelOne, levelTwo, levelthree);
        }
        //Version 2.0 : End


        private void RSCPMsg_LaunchApplet(CHW_AppletIdentifiers appType, Guid sessionGuid, int SiteID) {
            switch(appType) {
                case CHW_AppletIdentifiers.CHW_App_GPSConfiguration:
                    //launch settings
                    this.RSCPMsg_GPSSettingsLaunch(sessionGuid);
                    break;
                case CHW_AppletIdentifiers.CHW_App_GPSViewer: {
                        this.RSCPMsg_GPSLaunch(sessionGuid, 0);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_Mapcollab: {
                        ShowMapTeamWindow();
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_VideoViewer: {
                        this.RSCPMsg_VideoViewerLaunch(sessionGuid);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_ScheduledTransmissions: {
                        LaunchST(SiteID);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_FTSForMIOS:
                case CHW_AppletIdentifiers.CHW_App_FTSV2: {
                        this.RSCPMsg_FTSLaunch(sessionGuid, appType);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_Chat: {
                        LaunchChat();
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_TransmissionLog: {
                        LaunchTransmissionLog();
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_RUM: {
                        if(mClientModules.RUM.LogonSiteClient.IsConnected) {
                            mClientModules.RUM.LogonSiteClient = mRIOSClient.LogonSE.SiteClient;
                            mClientModules.RUM.CurrentSessionId = Guid.NewGuid();
                            mClientModules.RUM.ShowUserAdmin();
                        }
                        break;
                    }
                case CHW_AppletIdentifiers.CHW_App_GlobalConfiguration: {
                        mRIOSClient.ShowGlobalConfigTool(mClientModules.GlobalConfig);
                        break;
                    }
                default: {
                        break;
                    }
            }
        }


        /// <summary>
        /// A session with net 0 and an empty asset list is a plain applet launch. Otherwise the
        /// call updates a session: a GPS session opens a viewer if none exists for the Guid, or
        /// else gets the asset list. File transfer v2 acts only when the Guid matches the manager's
        /// session.
        /// </summary>
        private void MRIOSClient_OnMediaSessionControl(int SiteID, CHW_AppletIdentifiers appType, Guid sessionGuid, int netID, uint[] assetList) {
            if(netID == 0 &&
               assetList.Length == 0) {
                this.RSCPMsg_LaunchApplet(appType, sessionGuid, SiteID);
                return;
            }

            switch(appType) {
                case CHW_AppletIdentifiers.CHW_App_GPSViewer: {
                        if(!this.m_gpsWindows.Contains(sessionGuid)) {
                            this.RSCPMsg_GPSLaunch(sessionGuid, (uint)netID);
                        } else {
                            this.RSCPMsg_GPSUpdate(sessionGuid, assetList);
                        }

                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_FTSForMIOS: {
                        this.RSCPMsg_FTSUpdate(sessionGuid, assetList);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_FTSV2: {
                        if(this.m_ftsManager.SessionGuid == sessionGuid) {
                            this.m_ftsManager.NewSendFilesRequest2(assetList);
                        }
                        break;
                    }
                case CHW_AppletIdentifiers.CHW_App_VideoViewer: {
                        this.RSCPMsg_VideoViewerUpdate(sessionGuid, assetList);
                        break;
                    }

                case CHW_AppletIdentifiers.CHW_App_GPSConfiguration:
                case CHW_AppletIdentifiers.CHW_App_ScheduledTransmissions:
                case CHW_AppletIdentifiers.CHW_App_Chat:
                case CHW_AppletIdentifiers.CHW_App_Mapcollab: {
                        break;
                    }
            }
        }

        /// <summary>
        /// Progress goes only to the console, as progress/total.
        /// </summary>
        private void BSCIC_OnBSCIUpdateProgress(uint total, int progress) {
            Console.WriteLine(String.Format("downloading update: {0}/{1}", progress, total));
        }

        private void m_scr_OnShutDownRequest() {
            CloseApplication();
        }

        private void DeviceStateChanged(string deviceId, string deviceName) {
            InitNAudioClient(deviceId, deviceName);
        }

        /// <summary>
        /// A configuration file change re-initializes audio with the default device arguments.
        /// </summary>
        private void CFGFile_Changed() {
            InitNAudioClient();
        }

        /// <summary>
        /// Every connection event goes to the native screen; only a disconnect also marks the CHW
        /// site as disconnected here.
        /// </summary>
        private void ConfModel_OnSiteConnectionEvent(ushort siteID, int eCode) {
            RiosScreen.RC_SiteConnectionEvent(siteID, eCode);
            if(eCode == (int)SITE_CON_EVENT.SITE_CON_EVENT_DISCONNECTED) {
                this.HandleSiteConnectedEvent(siteID, 0);
            }
        }

        /// <summary>
        /// A message can be handled twice: first it is forwarded to the native screen when it is
        /// used by RS control, then it is decoded here when it is used by CHW.
        /// </summary>
        private void ConfModel_OnSiteMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer) {
            bool s = BSCIMsg_Handler.IsUsedByRSControl(mcode, buffer);

            int len = MarshalUtils.Int32FromBytes(buffer, 0);

            if(s == true) {
                this.BSCIMsg_ToRSControl(sc.SiteID, buffer);
            }

            if(!BSCIMsg_Handler.IsUsedByCHW(mcode)) {
                return;
            }

            switch(mcode) {
                case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK: {
                        this.HandleAudioMessageBlocks(sc, buffer);
                        break;
                    }
                // Layout: the first Int32 is the total length, records start at offset 8, each
                // record holds a 4-byte asset ID, a 4-byte block length and the block. With
                // totalLen 36: record one moves index to 16, its 12-byte block updates bytes
                // 16–27, index becomes 28 and remaining 8; record two's header brings remaining to
                // 0, so a zero block length ends the loop. A block longer than the bytes left in
                // the buffer stops parsing.
                case BSCI_MESSAGE_CODES.BSCI_ASSET_UPDATE: {
                        if(m_allAssets == null) {
                            return;
                        }

                        int totalLen = MarshalUtils.Int32FromBytes(buffer);
                        int index = 8;
                        int remainingLen = totalLen - 8;
                        while(remainingLen > 0) {
                            int assetId = MarshalUtils.Int32FromBytes(buffer, index);
                            int blockLen = MarshalUtils.Int32FromBytes(buffer, index + 4);
                            index += 8;
                            remainingLen -= 8;
                            if(blockLen > buffer.Length - index) {
                                break;
                            }
                            if(blockLen > 0) {
                                m_allAssets.Update(new AssetID((uint)assetId), buffer, index, blockLen);
                                index += blockLen;
                                remainingLen -= blockLen;
                            }
                        }

                        break;
                    }

                // A TBSCI_NetUpdate header is followed by NumMembers 8-byte entries and then a
                // protobuf Net up to length. With a 20-byte header, 3 members and length 100, the
                // protobuf starts at 44 and is 56 bytes. The update is skipped when length exceeds
                // the buffer, the member table does not fit, or the protobuf length is negative.
                case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE: {
                        int length = MarshalUtils.Int32FromBytes(buffer);

                        object boxedNet_Update = new TBSCI_NetUpdate();
                        MarshalUtils.ByteArrayToStructure(buffer, ref boxedNet_Update);
                        TBSCI_NetUpdate nu = (TBSCI_NetUpdate)boxedNet_Update;

                        int protobufLength1 = length - (Marshal.SizeOf(nu) + nu.NumMembers * 8);
                        if(length > buffer.Length || nu.NumMembers > (buffer.Length - Marshal.SizeOf(nu)) / 8 || protobufLength1 < 0) {
                            break;
                        }
                        MemoryStream stream3 = new MemoryStream(buffer, Marshal.SizeOf(nu) + nu.NumMembers * 8, length - (Marshal.SizeOf(nu) + nu.NumMembers * 8));
                        Net net = ProtoBuf.Serializer.Deserialize<bradavan.rios.sw.Net>(stream3);
                        // A net the update marks as deleted is erased and nothing more is applied.
                        if(AllNets.EraseIfDeleted(net, nu.NetAction)) {
                            break;
                        }

                        // Only care about network updates for business private or center instant conferences. Need to check the originating site
                        // against the mission of the sites instead of the is_private flag because there may be some private networks being
                        // temporarily stored in remote sites that currently have the wrong is_private flag.
                        if(net.net_type == NetType.Instant_Conference && !net.is_private) {
                            UInt32 logonSiteID = mRIOSClient.SLM.LogonSiteID;
                            // The originating site is the high 16 bits of net_id: 0x00040012 comes
                            // from site 4. An access_mode outside 0 to 2 neither applies nor
                            // erases the net.
                            uint siteOfOriginID = (net.net_id >> 16) & 0xFFFFU;
                            switch(net.access_mode) {
                                case 0:	//All sites
                                    AllNets.ApplyNetUpdate(net);
                                    break;
                                case 1: //Local Only
                                    if(logonSiteID == siteOfOriginID)
                                        AllNets.ApplyNetUpdate(net);
                                    else
                                        AllNets.EraseNet(net);
                                    break;
                                case 2: //Local + Authorized
                                    if(siteOfOriginID == logonSiteID)
                                        AllNets.ApplyNetUpdate(net);
                                    else if(net.authorized_sites.Contains(logonSiteID))
                                        AllNets.ApplyNetUpdate(net);
                                    else
                                        AllNets.EraseNet(net);
                                    break;
                            }
                        } else {
                            // Every net that is not a non-private instant conference is applied as
                            // received.
                            AllNets.ApplyNetUpdate(net);
                        }
                        break;
                    }
                // Acted on only after the site client reports it is logged in; then logon
                // completes, the site is marked connected with rights and port counts from this
                // answer, and in NAudio mode audio is re-initialized.
                case BSCI_MESSAGE_CODES.BSCI_LOGON_ANS: {
                        if(!sc.LoggedIn) {
                            break;
                        }
                        sc.BSCIC.OnLogonComplete();
                        this.HandleSiteConnectedEvent(sc.SiteID, 1);
                        if(mRiosScreen.UseNAudioApi) {
                            this.InitNAudioClient();
                        }
                        break;
                    }

                // A TBSCI_PortAuthData header is followed by NumPorts 4-byte rights; the update is
                // applied only when the site is known and that many entries fit in the buffer.
                case BSCI_MESSAGE_CODES.BSCI_SITE_PORT_AUTH_UPDATE: {

                        object boxedPortAuth = new TBSCI_PortAuthData();
                        MarshalUtils.ByteArrayToStructure(buffer, ref boxedPortAuth);
                        TBSCI_PortAuthData authData = (TBSCI_PortAuthData)boxedPortAuth;

                        int myOffset = Marshal.SizeOf(authData);
                        Site siteObj = AllSites.GetSite((int)authData.SiteID);
                        if(siteObj != null && authData.NumPorts <= (buffer.Length - myOffset) / 4) {
                            PortRight[] rights = new PortRight[authData.NumPorts];
                            for(int k = 0; k < authData.NumPorts; k++) {

                                rights[k] = (PortRight)CommonConversion.Int32FromBytes(buffer, myOffset + k * 4);
                            }

                            siteObj.UpdatePortRights(rights);
                        }
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_TRANSMISSION_LOG_EVENT: {
                        object boxedTransmissionLog = new TBSCI_TransmissionLogEvent();
                        MarshalUtils.ByteArrayToStructure(buffer, ref boxedTransmissionLog);
                        TBSCI_TransmissionLogEvent tle = (TBSCI_TransmissionLogEvent)boxedTransmissionLog;
                        // Only version 0 entries are handled: the protobuf following the header,
                        // MsgSize minus header size bytes long, is added to the transmission log
                        // view.
                        if(tle.Version == 0) {
                            //Convert to pb and add to Transmission Log View
                            int pbsize = (int)tle.MsgSize - Marshal.SizeOf(tle);
                            if(pbsize < 0 || pbsize > buffer.Length - Marshal.SizeOf(tle)) {
                                break;
                            }
                            byte[] pbfile = new byte[pbsize];
                            System.Buffer.BlockCopy(buffer, Marshal.SizeOf(tle), pbfile, 0, pbsize);

                            m_transmissionLogVM?.AddTransmissionLogEntry(pbfile);
                        }
                    }
                    break;
                case BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE: {
                        object boxedMsg = new TBSCI_ModuleMessage();
                        MarshalUtils.ByteArrayToStructure(buffer, ref boxedMsg);
                        TBSCI_ModuleMessage mm = (TBSCI_ModuleMessage)boxedMsg;
                        break;
                    }

                // For picture data the image starts at 20 + 4 × NumMembers: 2 members give offset
                // 28, and MsgSize 1028 gives a 1000-byte image. It is saved as Snapshots\<MD5>.jpg
                // under the RIOSClient documents folder, so identical images share one file and
                // FileMode.Create overwrites it.
                case BSCI_MESSAGE_CODES.BSCI_CHAT_PICTURE:
                    object boxedChat = new TBSCI_ChatPicture();
                    MarshalUtils.ByteArrayToStructure(buffer, ref boxedChat);
                    TBSCI_ChatPicture tp = (TBSCI_ChatPicture)boxedChat;
                    switch(tp.Type) {
                        case (ushort)ENumCHWChatPictureMethod.PictureData: {
                                UInt32 imageOffset = 20 + tp.NumMembers * 4;
                                if(tp.MsgSize > buffer.Length || imageOffset > tp.MsgSize) {
                                    break;
                                }
                                UInt32 imageSize = tp.MsgSize - imageOffset;
                                byte[] imageData = new byte[imageSize];
                                System.Buffer.BlockCopy(buffer, (int)imageOffset, imageData, 0, (int)imageSize);
                                string imageMd5 = Md5Hasher.CalculateMD5Hash(imageData);
                                string imageFile = $@"Snapshots\{imageMd5}.jpg";

                                FileStream spinfo = new FileStream(BradaVanFolders.MyDocsFileName("RIOSClient", imageFile), FileMode.Create);
                                BinaryWriter spwriter = new BinaryWriter(spinfo);
                                spwriter.Write(imageData);
                                spwriter.Flush();
                                spinfo.Close();
                                break;
                            }
                        case (ushort)ENumCHWChatPictureMethod.ClearChat:
                            break;
                    }
                    break;
                case BSCI_MESSAGE_CODES.BSCI_OPEN_PORT_BUNDLE_ANS: {
                        break;
                    }

                case BSCI_MESSAGE_CODES.BSCI_CFC_ASSIGNMENTS_UPDATE:
                case BSCI_MESSAGE_CODES.BSCI_TRANS_LOG_DATA:
                case BSCI_MESSAGE_CODES.BSCI_SERVER_EVENT:
                case BSCI_MESSAGE_CODES.BSCI_SERVER_CPU_MEM_DATA:
                case BSCI_MESSAGE_CODES.BSCI_AUTHED_DATA: {
                        break;
                    }
            }
        }

        /// <summary>
        /// Pins the buffer so native code gets a fixed address, and frees the handle right after
        /// the call returns, so the native side must not keep the pointer.
        /// </summary>
        private void BSCIMsg_ToRSControl(int siteID, byte[] buffer) {
            try {
                gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                IntPtr buffPtr = gcHandle.AddrOfPinnedObject();
                RiosScreen.OnSiteBSCIMessage(siteID, buffPtr, buffer.Length);
                gcHandle.Free();
            } catch(System.InvalidOperationException e) {
                Log.WriteException("CHW", e);
            }
        }

        /// <summary>
        /// Dispatches each module payload by its destination module; destinations not listed are
        /// ignored.
        /// </summary>
        private void ConfModel_OnSiteModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] data) {
            uint dest = mm.DestinationModule;

            switch((ENumBSCIModule)dest) {
                // Processed only when the scheduled-transmission window for this site, keyed "ST"
                // plus the site ID, is open; the asset registry is handed to it after each
                // message.
                case ENumBSCIModule.ScheduledTransmissionSA: {
                        Window_ScheduledTransmissions stw;
                        if(WindowManager.GetGetWindowByID("ST" + sc.SiteID, out stw)) {
                            stw.ProcessSTP(data);
                            stw.AllAssets = m_allAssets;
                        }
                        break;
                    }

                case ENumBSCIModule.ChatApplet: {
                        this.m_chatClient.ProcessPdu(data);
                        break;
                    }

                case ENumBSCIModule.FileTransferApplet: {
                        // The first payload byte is the FTS PDU code: a mailbox notification goes
                        // to the v2 handler, every other code to the legacy handler.
                        if((FTSPDUCODE)data[0] == FTSPDUCODE.FTSPDUCODE_MAILBOX_NOTIFY) {
                            this.m_ftsManager.HandleFTSv2Message(data);
                        } else {
                            this.m_ftsManager.HandleFTModuleMessage(data);
                        }
                        break;
                    }

                case ENumBSCIModule.GpsApplet: {
                        handleGISMessage(data);
                        break;
                    }

                case ENumBSCIModule.UDB: {
                        mClientModules.onUDBMessage(sc, data);
                        break;
                    }

                case ENumBSCIModule.ConfigurationSA: {
                        mClientModules.OnCONFIGMessage(sc, data);
                        break;
                    }

                // The payload is a protobuf VideoRecorderCommand passed to the database recorder
                // client; any decode or handling error is logged and dropped.
                case ENumBSCIModule.VideoRecordingApplet: {
                        try {
                            Stream stream3 = new MemoryStream(data);
                            VideoRecorderCommand msg = Serializer.Deserialize<VideoRecorderCommand>(stream3);
                            (mDBVideo as DBVideoRecorderClient).OnDBCommandResult(msg);
                        } catch(Exception ex) {
                            Log.WriteException(ls, ex);
                        }
                        break;
                    }
            }
        }

        private void AppCtrl_OnCloseApplication() {
            CloseApplication();
        }

        /// <summary>
        /// Handles the OnMyAssetIDChanged events -- if it's idx == 0/logon site
        /// </summary>
        /// <param name="assetID"></param>
        private void ConfModel_OnMyAssetIDChanged(RIOSSiteClient sc, uint assetID) {
            // Only the logon site's asset ID counts: it becomes this client's asset, and user
            // administration, MsgService and all three PTT controls are pointed at the logon site
            // client.
            if(sc.IsLogonSite) {
                m_allAssets.SetMyAsset(new AssetID(assetID));
                mClientModules.RUM.LogonSiteClient = sc;
                MsgService.LogonSiteClient = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
                mPTTCtrl.LogonSiteClient = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
                mPTTCtrlForBothMixer.LogonSiteClient = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
                mPTTCtrlForInstantRecall.LogonSiteClient = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
            }
        }

        private void MsgService_OnSendModuleMessage(byte[] msg, uint siteID, uint moduleID) {
            mRIOSClient.SendModuleMessage(msg, siteID, moduleID);
        }

        private void MsgService_OnSendBSCIMessage(byte[] msg, uint siteID) {
            mRIOSClient.SendBSCIMessage(msg, siteID);
        }

        /// <summary>
        /// Sites are refreshed before the client sees the new configuration. Channels show when
        /// either the client or the server configuration enables them, otherwise they are disposed.
        /// Client certificates for file transfer come from the logon entry captured at the start.
        /// </summary>
        private void m_configCtrl_OnClientGlobalConfig(RIOSSiteClient sc, RIOSGlobalConfig conf, RIOSServerConfig srv_conf) {
            SiteClientEntry logonSE = this.mRIOSClient.LogonSE;

            this.UpdateCHWSites();

            mRIOSClient.OnGlobalConfigUpdate(sc, conf);

            if(!sc.IsLogonSite) {
                Log.WriteWarning("RIOSSiteClient", "Recieved Global Config from a non-Logon website.");
            }
            LaunchChannels(conf.Enable_Channels || srv_conf.Enable_Channels);

            if(logonSE != null) {
                SiteCertProvider certProv = logonSE.SiteClient.GetCertProvider();
                m_ftsManager.ClientCertificates = certProv.ClientCertificates;
            }

        }

        /// <summary>
        /// Makes AllSites match the site list: each listed site is added or updated, port counts
        /// stay 0 while it is disconnected, and a connected primary site also sets the logon site's
        /// video base port. Sites no longer listed are then removed.
        /// </summary>
        public void UpdateCHWSites() {
            List<int> sitesUpdated = new List<int>();
            foreach(var rscpSite in this.mRIOSClient.SLM.SiteList) {
                RIOSSiteClient sc = rscpSite.SiteClient;

                AllSites.UpdateOrAdd(rscpSite.Site);
                Site chwSite = AllSites.GetSite((int)sc.SiteID);
                int numPhysicalPorts = 0;
                int totalPorts = 0;
                if(sc.IsConnected) {
                    numPhysicalPorts = sc.BSCIC.LastLogonAnswer.NumPhysicalPorts;
                    totalPorts = sc.BSCIC.LastLogonAnswer.NumPorts;
                    if(rscpSite.IsPrimary) {
                        AllSites.LogonSite.VideoBasePort = sc.BSCIC.LastLogonAnswer.VideoBasePort;
                    }
                }

                chwSite.UpdatePortCount(numPhysicalPorts, totalPorts);
                sitesUpdated.Add((int)sc.SiteID);
            }

            foreach(Site site in AllSites.Sites) {
                if(!sitesUpdated.Exists((i) => i == site.SiteID)) {
                    AllSites.RemoveSite(site.SiteID);
                }
            }
        }

        private void m_client_OnSendRSCPMessage(byte[] mbuf) {
            RiosScreen.SendRSCPMessage(mbuf);
        }

        /// <summary>
        /// Decodes the common RSCP header to get the code, logs its name and dispatches; any
        /// exception while decoding or handling is logged and the message is dropped.
        /// </summary>
        private void RSCP_HandleReceivedMessages(byte[] data, int len) {
            try {
                object boxedRSCPBasic = new TRSCPBasic();
                CommonConversion.ByteArrayToStructure(data, ref boxedRSCPBasic);
                TRSCPBasic basic = (TRSCPBasic)boxedRSCPBasic;
                string str;
                str = ((RSCP_CODES)basic.Code).ToString();
                Log.WriteDebug(ls, "RCP Message Received: " + str);

                switch((RSCP_CODES)basic.Code) {
                    case RSCP_CODES.RSCP_DISCONNECT: {
                            // A disconnect request drops every site connection and returns to the
                            // logon dialog.
                            mRIOSClient.DisconnectAll();
                            mRIOSClient.ShowLogonDialog("", "");
                            break;
                        }

                    case RSCP_CODES.RSCP_SPECIAL_WINDOW_SHOW:
                        this.RSCPMsg_SpecialWindowShow((TRSCPSpecialWindow)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPSpecialWindow)));
                        break;
                    case RSCP_CODES.RSCP_SPECIAL_WINDOW_CLOSE:
                        this.RSCPMsg_SpecialWindowClose((TRSCPSpecialWindow)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPSpecialWindow)));
                        break;
                    case RSCP_CODES.RSCP_SPECIAL_WINDOW_DATA: {
                            TRSCPSpecialWindowData msg = (TRSCPSpecialWindowData)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPSpecialWindowData));
                            // The payload starts at byte 16 and is MsgSize − 16 bytes: MsgSize 48
                            // copies bytes 16–47; sizes that are negative or overrun the buffer
                            // are dropped.
                            int size = (int)msg.MsgSize - 16;
                            if(size < 0 || size > data.Length - 16) {
                                break;
                            }
                            byte[] newdata = new byte[size];
                            Buffer.BlockCopy(data, 16, newdata, 0, size);
                            this.RSCPMsg_SpecialWindowData(msg, newdata);
                            break;
                        }

                    case RSCP_CODES.RSCP_SITE_LIST:
                        this.RSCPMsg_SiteList((TRSCPSiteList)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPSiteList)));
                        break;

                    case RSCP_CODES.RSCP_MEDIA_BLOCK: {
                            TRSCPMediaBlock msg = (TRSCPMediaBlock)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPMediaBlock));
                            // The media payload follows the TRSCPMediaBlock header, MsgSize minus
                            // header size bytes long, and is bounds-checked like the other
                            // payloads.
                            int size = (int)msg.MsgSize - Marshal.SizeOf(msg);
                            if(size < 0 || size > data.Length - Marshal.SizeOf(msg)) {
                                break;
                            }
                            byte[] payload = new byte[size];
                            Buffer.BlockCopy(data, Marshal.SizeOf(msg), payload, 0, size);
                            this.RSCPMsg_MediaBlock(msg, payload);
                            break;
                        }

                    case RSCP_CODES.RSCP_MEDIA_SESSION_COMMAND:
                        this.RSCPMsg_MediaSessionCommand((TRSCP_MediaSession_Command)CommonConversion.ByteArrayToStructure(data, typeof(TRSCP_MediaSession_Command)));
                        break;

                    // The configuration payload follows the header; send-files and open-v2
                    // operations go to the file-transfer manager, every other operation to the
                    // client modules.
                    case RSCP_CODES.RSCP_CLIENTCONFIG: {
                            TRSCPClientConfig msg = (TRSCPClientConfig)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPClientConfig));
                            int messageSize = (int)msg.MsgSize - Marshal.SizeOf(msg);
                            if(messageSize < 0 || messageSize > data.Length - Marshal.SizeOf(msg)) {
                                break;
                            }
                            byte[] message = new byte[messageSize];
                            Buffer.BlockCopy(data, Marshal.SizeOf(msg), message, 0, messageSize);

                            switch((RCFG_OP)msg.Operation) {
                                case RCFG_OP.RCFG_OP_SENDFILES: {
                                        m_ftsManager.RequestFileTransferMailbox(FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST);
                                    }
                                    break;
                                case RCFG_OP.RCFG_OP_OPEN_V2FILETRANSFER: {
                                        m_ftsManager.ShowV2FileTransfer();
                                    }
                                    break;
                                default:
                                    mClientModules.onClientRSCPMessage(msg, message);
                                    break;
                            }
                        }
                        break;
                    // A repeat of the same nonzero PTT state is ignored (1 then 1 starts recording
                    // once), while repeated 0 values each stop recording again. Only the value 1
                    // starts recording; any other value stops it.
                    case RSCP_CODES.RSCP_PTTASSET: {
                            TRSCP_PTTAsset msg = (TRSCP_PTTAsset)CommonConversion.ByteArrayToStructure(data, typeof(TRSCP_PTTAsset));
                            if((pttEventStatus == msg.PTTActive) && msg.PTTActive != 0) {
                                break;
                            }
                            pttEventStatus = msg.PTTActive;
                            Console.WriteLine("msg.PTTActive active Event status is: " + msg.PTTActive);
                            if(msg.PTTActive == 1) {
                                mPTTCtrl.StartRecording();
                            } else {
                                mPTTCtrl.StopRecording();
                            }
                            break;
                        }
                    // The new output mode is written into the audio settings before
                    // re-initialization, so all three PTT controls pick it up.
                    case RSCP_CODES.RSCP_SET_AUDIO_SOUND_OUTPUT_MODE: {
                            TRSCP_Sound_Output_Mode msg = (TRSCP_Sound_Output_Mode)CommonConversion.ByteArrayToStructure(data, typeof(TRSCP_Sound_Output_Mode));

                            mRIOSClient.CFGFile.AudioSettings.Sound_OutputMode = msg.SoundOutputMode;
                            InitNAudioClient();


                            break;
                        }
                    case RSCP_CODES.RSCP_VOLUME_LEVEL: {
                            TRSCP_VolumeLevel msg = (TRSCP_VolumeLevel)CommonConversion.ByteArrayToStructure(data, typeof(TRSCP_VolumeLevel));

                            ChangeVolumeLevel(msg.VolLevelOne, msg.VolLevelTwo, msg.VolLevelThree);

                            break;
                        }
                    // Both instant-recall codes share one handler, which needs the received length
                    // to size the audio.
                    case RSCP_CODES.RSCP_INSTANTRECALLAUDIO:
                    case RSCP_CODES.RSCP_SENDINSTANTRECALLAUDIO:
                        HandleInstantReplayAudioBlock(data, len);
                        break;
                    case RSCP_CODES.RSCP_SETAUDIOMODE: {
                            TRSCPSetAudioMode msg = (TRSCPSetAudioMode)CommonConversion.ByteArrayToStructure(data, typeof(TRSCPSetAudioMode));
                            audioModeMonoStereo = msg.AudioMode;
                            break;
                        }
                    // Known codes that need no action here; any other code is logged as unhandled.
                    case RSCP_CODES.RSCP_ASSETINFO_REFERENCETONE:
                    case RSCP_CODES.RSCP_INSERT_CHANNELVIEW_ROW:
                    case RSCP_CODES.RSCP_NETPORTROW:
                        break;
                    default:
                        Log.WriteError(ls, "UnHandled RCP Message in App.xaml.cs : " + str);
                        break;
                }
            } catch(Exception e) {
                Log.WriteException(ls, e);
            }



        }

        /// <summary>
        /// True only for a net with exactly two members, one of which is this client's asset.
        /// </summary>
        private bool checkAnyNetMemberBelongsFromPrivateNetOrNot(Net sourceNet) {
            bool isPrivate = false;
            List<NetMember> sourceNetMemList = sourceNet.net_members;
            if(sourceNetMemList.Count == 2) {
                if(sourceNetMemList[0].CPPID == mMyAssetId ||
                    sourceNetMemList[1].CPPID == mMyAssetId) {
                    isPrivate = true;
                }
            }
            return isPrivate;
        }

        /// <summary>
        /// Finds this client's instant conference whose name starts with "RX" plus rxIndex and
        /// whose first member is this client (the last match wins). It then returns true when any
        /// source-net member is also in that conference, is not this client, and is transmitting or
        /// receiving. Without such a conference it returns false.
        /// </summary>
        private bool checkAnyNetMemberBelongsFromRxOrNot(Net sourceNet, uint assetSourcePort, string rxIndex) {
            bool isSameRxIndex = false;
            Net myRxInstantConfNet = null;

            List<Net> instantConfList = AllNets.GetNetsByType(NetType.Instant_Conference);
            foreach(Net instantConfNet in instantConfList) {
                if(instantConfNet.name.StartsWith("RX" + rxIndex) && instantConfNet.net_members[0].CPPID == mMyAssetId) {
                    myRxInstantConfNet = instantConfNet;
                }
            }

            if(myRxInstantConfNet == null) {
                return isSameRxIndex;
            }

            List<NetMember> myRxInstantConfNetMemList = myRxInstantConfNet.net_members;
            List<NetMember> sourceNetMemList = sourceNet.net_members;

            bool isBreak = false;
            for(int i = 0; i < sourceNetMemList.Count; i++) {
                uint cppIdInSourceNet = sourceNetMemList[i].CPPID;
                for(int j = 0; j < myRxInstantConfNetMemList.Count; j++) {
                    Asset myAsset;
                    AssetID aID = new AssetID(myRxInstantConfNetMemList[j].CPPID);
                    m_allAssets.TryGetAsset(aID, out myAsset);
                    if(myRxInstantConfNetMemList[j].CPPID == cppIdInSourceNet) {
                        if(myAsset.ActivityState == AssetActivityState.Transmit || myAsset.ActivityState == AssetActivityState.Receive) {
                            if(myRxInstantConfNetMemList[j].CPPID != mMyAssetId) {
                                isSameRxIndex = true;
                                isBreak = true;
                                break;
                            }
                        }
                    }
                }
                if(isBreak) {
                    break;
                }
            }
            return isSameRxIndex;
        }

        /// <summary>
        /// The audio starts 2 bytes before the end of the TRSCPInstantRecallAudio header, and len
        /// minus that offset bytes are copied into a 640-byte buffer played on both channels
        /// through the instant-recall controller.
        /// </summary>
        private void HandleInstantReplayAudioBlock(byte[] data, int len) {
            object boxedInstantRecall = new TRSCPInstantRecallAudio();
            MarshalUtils.ByteArrayToStructure(data, ref boxedInstantRecall);
            TRSCPInstantRecallAudio msg = (TRSCPInstantRecallAudio)boxedInstantRecall;

            byte[] data2 = new byte[640];
            int offSet = Marshal.SizeOf(msg) - 2;
            int lengthOfAudioContent = len - offSet;
            System.Buffer.BlockCopy(data, offSet, data2, 0, lengthOfAudioContent);

            m_audioPlaybackControllerInstantRecall.ProcessAudioBuffer(data2, AudioChannel.Both);
        }

        /// <summary>
        /// Header bytes: stream ID at byte 8, net ID at 9–12, source asset ID at 13–16; the audio
        /// starts 3 bytes before the end of TBSCI_AudioBlock and runs to the end of the buffer. Net
        /// 0 plays on both channels through the main controller. Otherwise the low 4 bits of the
        /// stream ID pick the target: Both goes to the mixer controller, while Left and Right go to
        /// the main controller, routed according to audioModeMonoStereo.
        /// </summary>
        private void HandleAudioMessageBlocks(RIOSSiteClient siteCl, byte[] buff) {
            object boxedAudio = new TBSCI_AudioBlock();
            MarshalUtils.ByteArrayToStructure(buff, ref boxedAudio);
            int offSet = Marshal.SizeOf(boxedAudio) - 3;
            int lengthOfAudioContent = buff.Length - offSet;

            byte streamId = buff[8];
            uint netID = (uint)MarshalUtils.Int32FromBytes(buff, 9);
            uint assetSrcId = (uint)MarshalUtils.Int32FromBytes(buff, 13);

            Net sourceNet;
            AllNets.TryGetNet(netID, out sourceNet);

            Asset sourceAsset;
            AssetID aID = new AssetID(assetSrcId);
            m_allAssets.TryGetAsset(aID, out sourceAsset);

            int rxIndex = 0;
            // For a receiver-group net the third character of its name is the index: "RX3…" gives
            // 3; other nets keep 0.
            if(sourceNet != null && sourceNet.net_type == NetType.NT_RXGROUP) {//RX-% Net (receiver group)
                rxIndex = int.Parse(sourceNet.name.Substring(2, 1));
            }

            var targetAudioType = streamId & 0x0F;
            var audioContent = new byte[lengthOfAudioContent];
            Buffer.BlockCopy(buff, offSet, audioContent, 0, lengthOfAudioContent);
            if(netID == 0) {
                m_audioPlaybackController.ProcessAudioBuffer(audioContent, AudioChannel.Both);
            } else { //voice capture net != 0
                if(targetAudioType == (int)AudioCaptureV2.TargetAudioType.Both) {
                    m_audioPlaybackControllerBothMixer.ProcessAudioBuffer(audioContent, AudioChannel.Both);
                } else if(targetAudioType == (int)AudioCaptureV2.TargetAudioType.Left) {
                    if(audioModeMonoStereo == 0 /*both channels*/ ) {
                        m_audioPlaybackController.ProcessAudioBuffer(audioContent , AudioChannel.Both);
                    } else if(audioModeMonoStereo == 1 /*only One channel*/ ) {
                        m_audioPlaybackController.ProcessAudioBuffer(audioContent , AudioChannel.Left);
                    }
                } else if(targetAudioType == (int)AudioCaptureV2.TargetAudioType.Right) {
                    if(audioModeMonoStereo == 0 /*both channels*/ ) {
                        m_audioPlaybackController.ProcessAudioBuffer(audioContent , AudioChannel.Both);
                    } else if(audioModeMonoStereo == 1 /*only One channel*/ ) {
                        m_audioPlaybackController.ProcessAudioBuffer(audioContent , AudioChannel.Right);
                    }
                }
            }
        }

        /// <summary>
        /// Unknown sites are ignored. Status 1 marks the site connected, with group rights and port
        /// counts from its last logon answer, and reconnects SIP control heads; any other status
        /// marks it disconnected and hides the global configuration tool.
        /// </summary>
        private void HandleSiteConnectedEvent(int SiteID, int Status) {
            Site site = AllSites.GetSite(SiteID);
            if(site != null) {
                if(Status == 1) {
                    SiteClientEntry se = mRIOSClient.SLM.FindSiteById((uint)SiteID);
                    if(se != null && se.SiteClient != null && se.SiteClient.BSCIC != null) {
                        TBSCI_LogonAns logonInfo = se.SiteClient.BSCIC.LastLogonAnswer;

                        site.Connected = true;
                        site.UpdateGroupRights((uint)logonInfo.UserRights, (uint)logonInfo.UserRights2);
                        site.UpdatePortCount(logonInfo.NumPhysicalPorts, logonInfo.NumPorts);
                        this.m_controlHeadController.ReconnectSIPControlHeads();
                    }
                } else {
                    site.Connected = false;
                    mRIOSClient.HideGlobalConfigTool();
                }
            }
        }

        /// <summary>
        /// Idempotent: showing creates the controller only once, and hiding disposes it and clears
        /// the field so a later show builds a fresh one.
        /// </summary>
        private void LaunchChannels(bool show) {
            if(show) {
                if(m_channelController == null) {
                    m_channelController = new ChannelController(m_allChannels, m_allAssets, m_channelsPreferences, m_controlHeadController, m_transmissionLogVM);
                }
            } else {
                if(m_channelController != null) {
                    m_channelController.Dispose();
                    m_channelController = null;
                }
            }
        }

        /// <summary>
        /// Only writes to the console.
        /// </summary>
        private void M_channelController_EWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            Console.WriteLine("Window KDOWN");
        }

        private void M_channelController_EWindow_KeyUp(object sender, System.Windows.Input.KeyEventArgs e) {
            Console.WriteLine("Window UP");
        }

        /// <summary>
        /// Opens the map-team editor under the window key MAPCOLLAB; when WindowManager.NewWindow
        /// returns false nothing is shown, and a close request from the view model closes the
        /// window by the same key.
        /// </summary>
        private void ShowMapTeamWindow() {

            if(!WindowManager.NewWindow("MAPCOLLAB", false, out MapCollabTeamsEditorView cv)) {
                return;
            }

            MapCollabTeamsEditorVM mc = new MapCollabTeamsEditorVM(m_allAssets);

            mc.CloseRequested += (o, e) => {
                WindowManager.CloseWindow("MAPCOLLAB");
            };

            cv.DataContext = mc;
            cv.Show();
        }

        

        //Process messages from RSCPClient
        private void RSCPMsg_MediaSessionCommand(TRSCP_MediaSession_Command msg) {
            // The command reaches a viewer only when one is registered for the message's session
            // Guid; others are dropped.
            if(this.m_videoViewerWindows.ContainsKey(new Guid(msg.guid))) {
                VideoViewerContainer vc = this.m_videoViewerWindows[new Guid(msg.guid)];
                vc.MediaSessionCommand(msg.CommandCode, msg.AssetID);
            }

        }

        /// <summary>
        /// Video blocks are matched against every viewer that has the source camera, and a JPEG
        /// block is decoded into an image for each match. GIS blocks go to the GPS viewer whose
        /// collaboration net is the source net, if both exist.
        /// </summary>
        private void RSCPMsg_MediaBlock(TRSCPMediaBlock msg, byte[] buffer) {
            bradavan.rios.sw.Net sourceNet; //v1.4.0.4

            switch((ENumMediaBlockType)msg.mediaBlockType) {
                case ENumMediaBlockType.H264_TCP:
                case ENumMediaBlockType.H264_UDP:
                case ENumMediaBlockType.JPEG: {
                        foreach(VideoViewerContainer videoViewer in this.m_videoViewerWindows.Values) {
                            if(videoViewer.ExistCamera(msg.AssetID)) {
                                switch((ENumMediaBlockType)msg.mediaBlockType) {
                                    case ENumMediaBlockType.JPEG: {
                                            Image image = Image.FromStream(new MemoryStream(buffer));
                                            break;
                                        }
                                    case ENumMediaBlockType.H264_UDP: {
                                            break;
                                        }

                                    case ENumMediaBlockType.H264_TCP: {
                                            break;
                                        }
                                }
                            }
                        }

                        break;
                    }

                case ENumMediaBlockType.GISMESSAGE: //v1.4.0.4
                    AllNets.TryGetNet(msg.sourceNetId, out sourceNet);
                    if(sourceNet != null) {
                        GPSViewer gv = this.findGPSViewerByNetID(sourceNet.net_id);
                        if(gv != null) {
                            gv.ProcessMapMessage(buffer);
                        }
                    }
                    break;

                case ENumMediaBlockType.TEXTCHAT:
                case ENumMediaBlockType.POINTCHAT:
                case ENumMediaBlockType.CONTROLKEY:
                default: {
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the first GPS viewer whose collaboration net ID matches, or null when none does.
        /// </summary>
        public GPSViewer findGPSViewerByNetID(uint netId) {
            GPSViewer found = null;

            foreach(GPSViewer viewer in m_gpsWindows.Values) {
                if(viewer.CollabNetID == netId) {
                    return viewer;

                }
            }

            return found;

        }

        /// <summary>
        /// Site lists arrive only through the site list model, so this message is just logged as an
        /// error.
        /// </summary>
        private void RSCPMsg_SiteList(TRSCPSiteList msg) {
            Log.WriteError("RSCP", "Received Legacy Site List Message");
        }

        /// <summary>
        /// Asset updates are ignored until the asset registry exists.
        /// </summary>
        private void RSCPMsg_CIUpdate(TRSCPCIUPdate msg, byte[] data) {
            if(m_allAssets != null) {
                m_allAssets.Update(new AssetID(msg.AssetID), data);
            } else {
                Console.WriteLine(@"Ignoring CI Update because m_AllAssets is not initialized yet.");
            }
        }

        private void RSCPMsg_NetUpdate(TRSCPNetUpdate msg, byte[] data) {
            AllNets.ApplyNetUpdate(ProtoBuf.Serializer.Deserialize<Net>(new MemoryStream(data)));
        }

        /// <summary>
        /// Decodes a protobuf MapMessage: team map nets go to their matching viewer, while
        /// asset-location downloads on shared private maps go to every open GPS viewer. Other nets
        /// and operation types are ignored.
        /// </summary>
        private void handleGISMessage(byte[] data) {
            MemoryStream ms = new MemoryStream(data);
            bradavan.rios.gps.MapMessage mm = ProtoBuf.Serializer.Deserialize<bradavan.rios.gps.MapMessage>(ms);

            bradavan.rios.sw.Net sourceNet;
            AllNets.TryGetNet(mm.map_net_id, out sourceNet);
            if(sourceNet != null) {
                if(sourceNet.net_type == NetType.Team_Map_Team_Services) {
                    GPSViewer gv = this.findGPSViewerByNetID(sourceNet.net_id);
                    if(gv != null) {
                        gv.ProcessMapMessage(data);
                    }
                } else if(sourceNet.net_type == NetType.Shared_Map_Business_Private) {

                    if(mm.op_type == MapOperationType.DOWNLOAD_UPDATE_ASSET_LOCATION) {
                        foreach(GPSViewer dl in m_gpsWindows.Values) {
                            dl.UpdateAssetLocation(mm.asset_location);
                        }
                    }
                }
            }

        }

        private void RSCPMsg_SpecialWindowShow(TRSCPSpecialWindow msg) {
            // The caption bytes are decoded with the system default encoding and cut at the first
            // NUL: "Radio\0\0" becomes "Radio".
            string caption = Encoding.Default.GetString(msg.Caption).Split('\0')[0];
            this.m_controlHeadController.ShowControlHead(new AssetID(msg.AssetID), caption, msg.ShowCH);
        }

        private void RSCPMsg_SpecialWindowClose(TRSCPSpecialWindow msg) {
            this.m_controlHeadController.CloseControlHead(new AssetID(msg.AssetID));
        }

        private void RSCPMsg_SpecialWindowData(TRSCPSpecialWindowData msg, byte[] data) {
            // Delivered only when a control head exists for this asset and LOID pair.
            ControlHeadCommon w = WindowManager.GetControlHeadByAssetIDandLOID(new AssetID(msg.AssetID), (LOID)msg.LOID);
            if(w != null) {
                w.ProcessLOMessage(data);
            }
        }

        /// <summary>
        /// Video settings are reloaded on every launch. A database connection is attempted only if
        /// it is enabled, never tried before and not connected, so the viewer finds it ready. A
        /// viewer is created only when a logon site client exists.
        /// </summary>
        private void RSCPMsg_VideoViewerLaunch(Guid sessionGuid) {
            VideoViewerContainer videoViewer = null;

            ClientVideoSettings cvSettings = mRIOSClient.CCM.CFGFile.VideoSettings;
            m_videoDBIP = cvSettings.VideoViewer_SQLServerIP;
            m_videoDBName = cvSettings.VideoViewer_SQLServerDB;
            m_videoDBUser = cvSettings.VideoViewer_SQLServerUser;
            m_videoDBPass = cvSettings.VideoViewer_SQLServerPass;
            m_videoFolder = cvSettings.VideoViewer_VideoFolder;
            m_videoReconnect = (int)cvSettings.VideoViewer_Reconnect;
            // The setting is enabled only by the exact string "1".
            m_videoDBEnabled = cvSettings.VideoViewer_DBEnabled == "1" ? true : false;
            m_videoMaxFrameRate = cvSettings.VideoViewer_MaxFrameRate;

            if(!this.m_videoViewerWindows.ContainsKey(sessionGuid)) {
                //Attempt to connect to database defined in the configuration file BEFORE creating the VideoViewerContainer.
                //Db must be already connected when video viewer container checks its connectivity.
                if(m_videoDBEnabled && mDBVideo.GetConnectionAttempts() == 0 && !mDBVideo.IsConnected()) {
                    Loading frmLoading = new Loading($"Connecting to database {m_videoDBIP} (Database '{m_videoDBName}')...\r");
                    frmLoading.Show();
                    if(mDBVideo.Connect(m_videoDBIP, m_videoDBName, m_videoDBUser, m_videoDBPass)) {
                        System.Windows.MessageBox.Show($"Unable to connect to database. Recording entries will not be stored in the database. " +
                                                        $"Please restart the Rios Client to try again.{Environment.NewLine}{Environment.NewLine}Error Description: {mDBVideo.GetLastError()}",
                                                        "Video", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    frmLoading.Close();
                }

                if(mRIOSClient.SLM.GetLogonSiteClient() != null) {
                    RIOSSiteClient sc = mRIOSClient.SLM.GetLogonSiteClient().SiteClient;
                    videoViewer = new VideoViewerContainer(sessionGuid, this.m_client, m_videoFolder, m_videoReconnect, m_allAssets, sc.SSLMode, mDBVideo);

                    videoViewer.MaxFrameRate = m_videoMaxFrameRate;
                    videoViewer.Closing += videoViewerContainer_Closing;
                    this.m_videoViewerWindows.Add(key: sessionGuid, value: videoViewer);
                    // Registers the session and sends its first media session command with zero
                    // code and asset.
                    this.m_client.Send_MediaSessionCommand(sessionGuid, 0, 0);
                }
            }
        }

        /// <summary>
        /// Toggling Topmost on and off brings the viewer to the front without leaving it always on
        /// top; it returns false when the session has no viewer.
        /// </summary>
        private bool RSCPMsg_VideoViewerUpdate(Guid sessionGuid, uint[] assetList) {
            if(this.m_videoViewerWindows.ContainsKey(sessionGuid)) {
                VideoViewerContainer gw = this.m_videoViewerWindows[sessionGuid];

                gw.Topmost = true;
                gw.Show();
                gw.Topmost = false;

                gw.UpdateCameras(sessionGuid, assetList);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The settings dialog is modal and opens only when no GPS viewer exists for the session.
        /// </summary>
        private void RSCPMsg_GPSSettingsLaunch(Guid sessionGuid) {
            if(!this.m_gpsWindows.Contains(sessionGuid)) {
                GpsViewerSettings settingsDialog = new GpsViewerSettings();
                settingsDialog.ShowDialog();
            }
        }

        /// <summary>
        /// The viewer is registered before Show and Initialize, because the Loaded handler closes
        /// any viewer whose session is not in the dictionary.
        /// </summary>
        private void RSCPMsg_GPSLaunch(Guid sessionGuid, uint netID) {
            GPSViewer gpsViewer = null;
            if(!this.m_gpsWindows.Contains(sessionGuid)) {
                gpsViewer = new GPSViewer(m_allAssets);
                gpsViewer.UseHttp = false;
                gpsViewer.GPSViewerClosed += new GPSViewerCloseHandler(this.gpsViewer_GPSViewerClosed);
                gpsViewer.GPSViewerLoaded += new EventHandler(this.gpsViewer_GPSViewerLoaded);
                this.m_gpsWindows.Add(sessionGuid, gpsViewer);
                gpsViewer.Show();
                gpsViewer.Initialize(sessionGuid, this.m_client, netID);               
            }
        }

        /// <summary>
        /// Returns true only when a viewer for the session took the asset list; exceptions are
        /// logged and give false.
        /// </summary>
        private bool RSCPMsg_GPSUpdate(Guid sessionGuid, uint[] assetList) {
            try {
                if(this.m_gpsWindows.Contains(sessionGuid)) {
                    (this.m_gpsWindows[sessionGuid] as GPSViewer).Update_OnGPSViewGroupMessage(assetList);
                    return true;
                }
            } catch(Exception e) {
                Log.WriteException(ls, e);
            }
            return false;
        }

        private void RSCPMsg_FTSLaunch(Guid sessionGuid, CHW_AppletIdentifiers appType) {

            this.m_ftsManager.Initialize(sessionGuid, this.m_client, appType);
        }

        /// <summary>
        /// Only the manager's current session accepts the asset list; errors are logged twice and
        /// give false.
        /// </summary>
        private bool RSCPMsg_FTSUpdate(Guid sessionGuid, uint[] assetList) {
            bool foundSession = false;
            try {
                if(this.m_ftsManager.SessionGuid == sessionGuid) {
                    this.m_ftsManager.NewSendFilesRequest(assetList);
                    foundSession = true;
                }
            } catch(Exception e) {
                Log.WriteException(ls, e);
                Log.WriteError(ls, "RSCPMsg_FTSUpdate.Exception: ->" + e.Message);
            }

            return foundSession;
        }

        /// <summary>
        /// Chat needs this client's asset ID, so it is refused until the server has assigned one.
        /// </summary>
        private void LaunchChat() {

            if(m_allAssets.MyAssetID == null) {
                Log.WriteWarning(ls, "Attempted to open chat before RIOS was connected to server.");
                return;
            }
            m_chatClient.ToggleChatWindow();
        }

        private void LaunchTransmissionLog() {
            if(m_allAssets.MyAssetID == null) {
                Log.WriteWarning(ls, "Attempted to open transmission log before RIOS was connected to server.");
                return;
            }

            // The transmission log view shares the single view model created at start-up.
            if(!WindowManager.NewWindow("TRANSMISSION_LOG", true, out TransmissionLogView tv)) {
                return;
            }

            if(tv != null) {
                tv.DataContext = m_transmissionLogVM;
            }
        }

        private void LaunchST(int siteID) {
            // The caller's site ID is replaced by the logon site ID, so the window key and its
            // SiteID always name the logon site.
            siteID = AllSites.LogonSiteID;
            if(!WindowManager.NewWindow("ST" + siteID, true, out Window_ScheduledTransmissions stw)) {
                return;
            }
            stw.SiteID = siteID;
            stw.Start();
        }

        private void chat_SendDataRequested(object sender, SendDataRequestedEventArgs e) {
            // Chat data always goes to the logon site's ChatApplet module.
            MsgService.SendModuleMessage(e.Data, AllSites.LogonSiteID, (uint)ENumBSCIModule.ChatApplet);
        }

        #region GPS Viewer 
        /// <summary>
        /// Shows the loaded viewer while its session is still registered, and closes it otherwise.
        /// </summary>
        private void gpsViewer_GPSViewerLoaded(object sender, EventArgs e) {
            if(m_gpsWindows != null) {
                GPSViewer gpsViewer = sender as GPSViewer;
                if(gpsViewer != null) {
                    if(m_gpsWindows.Contains(gpsViewer.SessionGUID)) {
                        gpsViewer.Show();
                    } else {
                        gpsViewer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes both handlers and forgets the session, so a later message for that Guid
        /// opens a new viewer.
        /// </summary>
        private void gpsViewer_GPSViewerClosed(object sender, GPSViewerEventArgs e) {
            if(m_gpsWindows != null) {
                GPSViewer gpsViewer = sender as GPSViewer;
                if(gpsViewer != null) {
                    gpsViewer.GPSViewerClosed -= new GPSViewerCloseHandler(this.gpsViewer_GPSViewerClosed);
                    gpsViewer.GPSViewerLoaded -= new EventHandler(this.gpsViewer_GPSViewerLoaded);
                }
                if(m_gpsWindows.Contains(e.SessionID)) {
                    m_gpsWindows.Remove(e.SessionID);
                }
            }
        }
        #endregion


        #region VideoViewer
        /// <summary>
        /// Skipped when another handler has already cancelled the close; otherwise the session is
        /// forgotten so a new launch builds a fresh container.
        /// </summary>
        private void videoViewerContainer_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if(e.Cancel == true)
                return;

            VideoViewerContainer viewer = sender as VideoViewerContainer;

            if(m_videoViewerWindows != null && m_videoViewerWindows.ContainsKey(viewer.SessionGuid)) {
                m_videoViewerWindows.Remove(viewer.SessionGuid);
            }
        }
        #endregion
    }
}
