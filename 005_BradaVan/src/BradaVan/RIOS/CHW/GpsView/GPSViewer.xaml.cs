/*
 * Hosts a map window showing live positions of network assets and, on map-collaboration nets,
 * exchanging drawn map objects with team members. Startup runs in stages: Initialize builds the
 * streaming URL and team subscriptions, InitRIOSGPS creates the map control, a dispatcher tick
 * runs DoInitRIOSGPS to configure maps and create the GPSTracker, and the map's loaded event
 * starts the session and the HTTP request. Positions arrive either as an HTTP byte stream, parsed
 * by a header/body state machine, or as map messages through ProcessMapMessage. Each tracked asset
 * has a coloured tile in m_targetGrids beside the tracker's targets, and closing runs Stop to
 * detach everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Interop;
using BradaVan.Common.Visual.Tools;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.RIOS.CHWCommon.RSCP;
using BradaVan.RIOS.CHWCommon.Sites;
using BradaVan.ZenleMex;
using BradaVan.ZenleMex.Draw;
using bradavan.rios.gps;
using PELDATRA.MapCollab;
using PELDATRA.MapCollab.Team;
using bradavan.rios.sw;
using Control = System.Windows.Forms.Control;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using BradaVan.Global;
using TCPIP = BradaVan.Global.TCPIP;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>
    /// Interaction logic for GPSViewer.xaml
    /// </summary>
    public partial class GPSViewer : Window
    {
        #region Private Vars

        /// <summary>
        /// Label passed to the Log calls here so entries can be told apart by window.
        /// </summary>
        private string ls = "GPSViewer"; // WriteToLog label

        /// <summary>
        /// States of the HTTP stream parser: PROC_TYPE collects header lines byte by byte, and
        /// PROC_DATA copies body bytes until m_content_size is reached.
        /// </summary>
        private enum PHSTATE { PROC_TYPE, PROC_DATA }
        /// <summary>
        /// Body of the message being read; grown in place while in PROC_DATA and handed to
        /// onGPSData once full.
        /// </summary>
        private byte[] m_content;
        private string m_content_type = "";
        private string m_content_length = "";
        /// <summary>
        /// Body length from the last Content-Length header. It is not reset after a body, so it
        /// stays in force until the next such header.
        /// </summary>
        private int m_content_size;

        /// <summary>
        /// Header line collected so far, without CR or LF; cleared at each LF.
        /// </summary>
        private string m_Sbuffer = "";
        private PHSTATE m_PState;
        /// <summary>
        /// Count of body bytes already written into m_content.
        /// </summary>
        private int m_datalen;

        /// <summary>
        /// Raw response chunks waiting to be parsed; 5 is only the initial capacity.
        /// </summary>
        private Queue<byte[]> m_httpParts = new Queue<byte[]>(5);

        /// <summary>
        /// Streaming URL built in Initialize and shown by ed2_MouseLeftButtonUp.
        /// </summary>
        private string m_serverURL = "";

        private ClientGetAsync m_gpsWebRequest;
        private RSCPClient m_RSCPC;
        private ushort m_siteId;

        /// <summary>
        /// Team for the collab net, or null when none was found or after it was deleted; several
        /// handlers test it to choose between collab and plain behaviour.
        /// </summary>
        private CollabTeam m_collabTeam;
        private uint m_collabNetID;
        private Net m_collabNet;
        private Guid m_sessionGUID;

        private SyMapControl m_syMapCtrl;
        private GPSTracker m_gpsTracker;
        /// <summary>
        /// Last state given to m_RSCPC_evtConnStateChanged; mm_RgeShowVideo sends its command only
        /// while this is Connected.
        /// </summary>
        private TCPIP.ClientConnectionState m_clientConnState = TCPIP.ClientConnectionState.Disconnected;
        /// <summary>
        /// True while the data indicator shows idle, so DataReceived repaints it only on the first
        /// data after an idle spell.
        /// </summary>
        private bool m_dataIdle = true;
        /// <summary>
        /// Port and target ID for the next test TCP target; AddTestTCPAsset increments it on each
        /// call.
        /// </summary>
        private int m_port = 8501;

        private bool m_isLoaded;
        private IAssetRepository m_allAssets;

        private SyMapControlOverlayWF m_syMapCtrlOverlay; // Draw the overlay on the sympactrl (wf)

        /// <summary>
        /// Tile for each tracked target ID. It must stay in step with the tracker's targets,
        /// because Dictionary.Add throws on a repeated ID.
        /// </summary>
        private Dictionary<uint, Grid> m_targetGrids = new Dictionary<uint, Grid>();

        /// <summary>
        /// Set when closing starts, so the close button does not call Close again.
        /// </summary>
        private bool m_isClosing;

        private Random m_randomNum = new Random();

        /// <summary>
        /// Progress window shown over this one during load; while it is visible,
        /// statusControl_IsVisibleChanged keeps this window disabled.
        /// </summary>
        private Loading statusControl = new Loading();
        /// <summary>
        /// One-minute watchdog restarted by DataReceived; its tick flags the data indicator as
        /// idle.
        /// </summary>
        private System.Windows.Forms.Timer m_timerMessage = new System.Windows.Forms.Timer();
        /// <summary>
        /// One-shot timer that defers DoInitRIOSGPS until after InitRIOSGPS has returned.
        /// </summary>
        private DispatcherTimer m_dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// One-shot timer that nudges the window width once after load.
        /// </summary>
        private DispatcherTimer m_resizeTimer = new DispatcherTimer();
        #endregion Private Vars

        #region Constructor / Initializers
        /// <summary>
        /// Only stores the repository and wires timers and events; nothing connects until
        /// Initialize is called.
        /// </summary>
        public GPSViewer(IAssetRepository allAssets)
        {
            InitializeComponent();

            // HTTP streaming is on by default; m_syMapCtrl_SyMapLoaded reads this to decide
            // whether to open the request.
            UseHttp = true;
            // Used for asset lookups, tile colours and the sender ID on drawn objects.
            m_allAssets = allAssets;

            // This is to disable the Windows Vista Glass effect
            if (System.Environment.OSVersion.Version.Major < 6)
            {
                AllowsTransparency = false;
                Border1.BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.0);
            }

            m_dispatcherTimer.Tick += m_dispatcherTimer_Tick;
            // TimeSpan's single-argument constructor counts 100-nanosecond ticks, so 500 ticks is
            // 0.05 ms and the tick runs as soon as the dispatcher reaches it.
            m_dispatcherTimer.Interval = new TimeSpan(500);

            m_resizeTimer.Tick += m_resizeTimer_Tick;
            // Likewise 200 ticks, so the resize also runs on an early dispatcher pass.
            m_resizeTimer.Interval = new TimeSpan(200);

            statusControl.IsVisibleChanged += statusControl_IsVisibleChanged;
            this.Closing += GPSViewer_Closing;
        }

        /// <summary>
        /// Must run after construction and before the map reports loaded, because the loaded
        /// handler needs the m_RSCPC, m_sessionGUID and m_collabNetID values set here.
        /// </summary>
        public void Initialize(Guid sessionID, // rios session that spawned this
                               RSCPClient rscpClient, // RSCP client
                               uint netID // network ID of the team
            )
        {
            m_sessionGUID = sessionID;
            m_RSCPC = rscpClient;
            // Shown in the info box of ed2_MouseLeftButtonUp together with the URL.
            m_siteId = (ushort)AllSites.LogonSite.SiteID;
            string ip = AllSites.LogonSite.ResolveIP();
            int port = AllSites.LogonSite.VideoBasePort;
            uint assetId = m_allAssets.MyAssetID.CPPID;

            m_serverURL = string.Format("http://{0}:{1}/src={2};cam=gpsviewer", ip, port, assetId);

            try
            {
                m_collabNetID = netID;
                // With no team the viewer runs as a plain GPS viewer: no team events are hooked,
                // and btnAddAsset_Click falls back to a session command.
                m_collabTeam = MapCollabTeams.GetTeamByNetID(m_collabNetID); // Certain situations m_collabTeam will be null
                if (m_collabTeam != null)
                {
                    m_collabTeam.PropertyChanged += m_collabTeam_PropertyChanged;
                    // Watching the team list lets AllTeams_CollectionChangedEvent close this
                    // window when its team is removed.
                    MapCollabTeams.AllTeams.CollectionChangedEvent += AllTeams_CollectionChangedEvent;
                }

                // Any exception from the team lookup or map creation is logged and Initialize
                // returns normally, leaving the window open.
                InitRIOSGPS();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Shows the status window first so the user cannot use this window while the map control
        /// is built; the status window is hidden later by the loaded handler or by the error path.
        /// </summary>
        private void InitRIOSGPS()
        {
            try
            {
                ShowStatusControl();

                // Map files are read from the client's app-data folder, so the folder is set
                // before the map control is created.
                SyMapFiles.SetFolder(BradaVanFolders.AppDataRiosClientFileName(""));
                // The overlay hosts the Windows Forms map control inside gridWinhost; the three
                // map events wired next drive the rest of startup.
                m_syMapCtrlOverlay = new SyMapControlOverlayWF(this.gridWinhost);
                m_syMapCtrl = m_syMapCtrlOverlay.SyMapControl;
                m_syMapCtrl.SyMapLoaded += m_syMapCtrl_SyMapLoaded;
                m_syMapCtrl.SyMapStatusMessage += m_syMapCtrl_SyMapStatusMessage;
                m_syMapCtrl.LocateAddressChanged += m_syMapCtrl_LocateAddressChanged;

                // Initial resize just to get the Vista Glass effect to take effect
                m_syMapCtrl.Size = new System.Drawing.Size(m_syMapCtrl.Size.Width - 1, m_syMapCtrl.Size.Height - 1);

                // Both timers are one-shot, because each handler stops its own timer first.
                m_resizeTimer.Start();
                m_dispatcherTimer.Start();

            }
            catch (Exception ex)
            {
                Log.WriteError(ls, ex.Message);
                Log.WriteError(ls, "Stack Trace:" + ex.StackTrace);
                MessageBox.Show("Error loading GpsViewer - " + ex.StackTrace);

                Log.WriteException(ls, ex);
                HideStatusControl();
            }
        }
        /// <summary>
        /// Second startup stage, run from the dispatcher tick: it loads the GPS config, initialises
        /// the maps and geocoding, creates the tracker and sets up the one-minute data watchdog. A
        /// failure shows the stack trace and hides the status window.
        /// </summary>
        private void DoInitRIOSGPS()
        {
            try
            {
                SyMapConfig conf = GpsViewHelper.GetGpsConfig();
                m_syMapCtrl.InitMaps(conf);
                GoogleGeocoding.Init(conf.GoogleMapsKeysConfig);
                // The tracker is created only here, so handlers that run before this point find
                // m_gpsTracker null.
                m_gpsTracker = new GPSTracker(m_syMapCtrl, m_allAssets);
                m_timerMessage.Tick += m_timerMessage_Tick;
                // 60000 ms, so the data indicator turns red after one minute without data.
                m_timerMessage.Interval = 60000;
            }
            catch (Exception ex)
            {
                Log.WriteError(ls, ex.Message);
                Log.WriteError(ls, "Stack Trace:" + ex.StackTrace);
                MessageBox.Show("Error loading GpsViewer - " + ex.StackTrace);

                Log.WriteException(ls, ex);
                HideStatusControl();
            }
        }
        /// <summary>
        /// Stops itself, so the width shrinks by exactly one unit each time the timer is started.
        /// </summary>
        void m_resizeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                m_resizeTimer.Stop();
                
                // This is to get the Vista Glass effect to take effect
                this.Width -= 1.0;
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }
        /// <summary>
        /// Stopping first makes DoInitRIOSGPS run once, even though the interval is tiny.
        /// </summary>
        void m_dispatcherTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                m_dispatcherTimer.Stop();

                DoInitRIOSGPS();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// When My Location is on and a last fix exists, the address search gets the user's last
        /// position as its start point; otherwise the event args are left unchanged.
        /// </summary>
        void m_syMapCtrl_LocateAddressChanged(object sender, SyMapLocateAddressEventArgs e)
        {
            try
            {
                if ((m_gpsTracker != null) && (m_gpsTracker.IsMyLocation) && (m_gpsTracker.MyLastGeoPosition != null))
                {
                    e.StartLocLat = m_gpsTracker.MyLastGeoPosition.Location.Latitude;
                    e.StartLocLng = m_gpsTracker.MyLastGeoPosition.Location.Longitude;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Last startup stage, run when the map control reports loaded. The net type picks the
        /// mode: a GPSViewer net or an unknown net asks the RIOS session to start the stream and
        /// hides the drawing tools, while a MapCollab net requests all shared map objects, enables
        /// drawing and loads the team's assets. Any other net type does neither. It then opens the
        /// HTTP stream, hides the status window, marks the viewer loaded and raises
        /// GPSViewerLoaded.
        /// </summary>
        void m_syMapCtrl_SyMapLoaded(object sender, EventArgs e)
        {
            try
            {
                if (m_RSCPC == null)
                {
                    Log.WriteError(ls, "m_RSCPC null");
                    return;
                }
                if (m_syMapCtrl == null)
                {
                    Log.WriteError(ls, "m_syMapCtrl null");
                    return;
                }

                // When no net is found and m_collabNet stays null, the else branch below treats
                // the session as a plain viewer.
                AllNets.TryGetNet(m_collabNetID, out m_collabNet);
                if (m_collabNet != null)
                {
                    switch (m_collabNet.net_type)
                    {
                        case NetType.GPSViewer: // Plain GPS Viewer
                            m_RSCPC.Send_MediaSessionCommand(m_sessionGUID, (uint)MediaSessionCommands.StartVideo, 0); // Start the connection
                            m_syMapCtrl.HideDrawTool();
                            break;
                        case NetType.MapCollab:
                            // The reply to RequestAllObjects comes back through ProcessMapMessage,
                            // which draws each returned object.
                            var mgm = new MapMessage {map_net_id = m_collabNetID, op_type = MapOperationType.RequestAllObjects};
                            GisMessageService.SendMapMessage(mgm);

                            m_syMapCtrl.ShowDrawTool();
                            m_syMapCtrl.DrawTool.SetSender(
                                m_allAssets.MyAssetID.CPPID, m_allAssets.MyAsset.AssetName);
                            m_syMapCtrl.DrawTool.SyDrawItemEvent += DrawTool_SyDrawItemEvent;
                            // Calling the click handler with null arguments flips auto-tracking
                            // once, starting from the state the tracking icon's tooltip shows.
                            imageTracking_MouseLeftButtonUp(null, null);
                            RefreshAssetList();

                            break;
                    }
                }
                else
                {
                    m_RSCPC.Send_MediaSessionCommand(m_sessionGUID, (uint)MediaSessionCommands.StartVideo, 0); // Start the connection
                    m_syMapCtrl.HideDrawTool();
                }

                // Reuses the status handler to post a progress line; the sender argument is not
                // read.
                m_syMapCtrl_SyMapStatusMessage(null, "Initializing RIOS server connection..");
                if (UseHttp)
                {
                    // The request reports each received chunk through OnHTTPResponse, which feeds
                    // ProcessQueue.
                    m_gpsWebRequest = new ClientGetAsync(m_syMapCtrl);
                    m_gpsWebRequest.OnHTTPResponse += GPSWebRequest_OnHTTPResponse;

                    m_gpsWebRequest.MakeRequest(m_serverURL);
                }

                HideStatusControl();
                // Read by callers through IsGPSViewerLoaded.
                m_isLoaded = true;
                if (GPSViewerLoaded != null)
                {
                    GPSViewerLoaded(this, new EventArgs());
                }

                // Paints the RIOS client indicator as connected once loading has reached this
                // point.
                m_RSCPC_evtConnStateChanged(TCPIP.ClientConnectionState.Connected);

                // Show My Location by Default
                if (m_syMapCtrl.SyMapParams.MyLocationSettings.IsMyLocShowByDefault)
                {
                    // Passing false means "currently off", so DoMyLocation turns My Location on.
                    DoMyLocation(false);
                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in this stage closes the window, which runs Stop through the
                // Closing handler.
                MessageBox.Show("Error loading GpsViewer.");
                Log.WriteException(ls, ex);

                HideStatusControl();
                this.Close();

            }
        }

        /// <summary>
        /// Forwards map status text to the status window; the loaded handler also calls it directly
        /// with its own progress text.
        /// </summary>
        void m_syMapCtrl_SyMapStatusMessage(object sender, string msg)
        {
            try
            {
                statusControl.Focus();
                statusControl.UpdateStatus(msg);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }

        }

        #endregion Constructor / Initializers

        #region Auxiliary Methods and Events
        // Status window to show during load/reload
        private void ShowStatusControl()
        {
            // Disabling here covers the moment before IsVisibleChanged fires; from then on that
            // handler keeps IsEnabled in step with the status window's visibility.
            this.IsEnabled = false;
            // Owner makes the status window centre on this window and stay above it.
            statusControl.Owner = this;
            statusControl.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            statusControl.Show();
            this.BringIntoView();
        }
        private void HideStatusControl()
        {
            if (statusControl != null)
                statusControl.Hide();
        }
        void statusControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (statusControl.IsVisible == true)
                {
                    this.IsEnabled = false;
                }
                else
                {
                    this.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }
        /// <summary>
        /// Lets the user reopen the status window, which also disables this window until the status
        /// window is hidden.
        /// </summary>
        private void ed3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ShowStatusControl();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }

        }

        // This method is called when Ios GPSViewer successfully receives the permission to receive the location information from assets of the network
        public void Update_OnGPSViewGroupMessage(uint[] assetList)
        {
            // newTargets receives every ID from assetList, added before the asset lookup, and is
            // passed to RemoveUnselected to work out which tracked targets to drop.
            List<uint> newTargets = new List<uint>();
            if (m_gpsTracker != null)
            {
                Log.WriteNormal(ls, "List of Targets before change = " + m_gpsTracker.GetListofTargets());
            }
            else
            {
                Log.WriteNormal(ls, " m_gpsTracker is null in Update_OnGPSViewGroupMessages");
            }
            for (int i = 0; i < assetList.Length; i++)
            {
                // Each ID has its own try, so one bad asset is logged and the rest are still
                // processed.
                try
                {
                    uint newTarget = assetList[i];
                    newTargets.Add(newTarget);

                    Asset asset;
                    m_allAssets.TryGetAsset(new AssetID(newTarget), out asset);
                    if (asset != null)
                    {
                        AddAsset(newTarget, asset.AssetName);
                    }
                    else
                    {
                        AddAsset(newTarget, string.Format("{0}.{1}", (newTarget >> 16), newTarget & (uint)0xFFFF));
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(ls, ex);
                }
            }
            RemoveUnselected(newTargets);
            // Logged after the change for comparison with the earlier entry.
            Log.WriteNormal(ls, "List of Targets after change = " + m_gpsTracker.GetListofTargets());
        }

        /// <summary>
        /// Reacts only to removals from the team list, and closes only when this viewer's own team
        /// is no longer in it. The team handler is detached and the field cleared before the
        /// message box, so team events stop reaching this window while the box is up.
        /// </summary>
        private void AllTeams_CollectionChangedEvent(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                if (m_collabTeam == null)
                {
                    return;
                }
                if (e.Action != System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                {
                    return;
                }
                if (!MapCollabTeams.AllTeams.Contains(m_collabTeam))
                {
                    m_collabTeam.PropertyChanged -= m_collabTeam_PropertyChanged;
                    m_collabTeam = null;
                    MessageBox.Show(this, "The current map collab team is deleted and the session is no longer valid. \r\nClosing Gps Viewer..", "Gps Viewer closing..", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Close();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Ignores changes from other teams by comparing team IDs, then takes the sender as the
        /// current team and rebuilds the tiles from its member list.
        /// </summary>
        private void m_collabTeam_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                CollabTeam collabTeam = sender as CollabTeam;
                if (collabTeam == null)
                    return;
                if (collabTeam.team_id.id != m_collabTeam.team_id.id)
                    return;
                m_collabTeam = collabTeam;
                RefreshAssetList();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }

        }

        /// <summary>
        /// Adds a tracker target and a tile for an asset that is not tracked yet. IDs already
        /// present are left untouched, and IDs unknown to the repository are skipped without a
        /// tile. The tile colour comes from the asset's saved GpsColorIndex, which mm_ColorChanged
        /// writes back.
        /// </summary>
        private void AddAsset(uint assetID, string assetName)
        {
            if (!m_gpsTracker.IsTargetPresent(assetID))
            {
                var targetAssetID = new AssetID(assetID);
                Asset asset;
                if(!m_allAssets.TryGetAsset(targetAssetID, out asset))
                {
                    return;
                }
                TargetInfo ti = new TargetInfo(m_allAssets);
                ti.TargetID = assetID;
                ti.TargetName = assetName;
                ti.Port = "";
                ti.TargetType = TargetTypes.HTTPTarget;
                ti.StreetViewMe = false;
                ti.ColorIndex = asset.AssetLocalConfig.GpsColorIndex;
                ti.SyMapControl = m_syMapCtrl;

                ti.ReloadAdditionalAssetInfo();

                Log.WriteNormal(ls, "Adding target " + assetID.ToString());
                m_gpsTracker.AddTarget(ti);

                // The tile name is "a" plus the ID, such as "a42"; GetTargetGrid also builds the
                // inner label names from it.
                var targetGrid = GetTargetGrid(ti.TargetID, "a" + ti.TargetID.ToString(), ti.ColorIndex,
                                               TargetKind.phone, ti.TargetName);
                assetCollectionPanel.Children.Add(targetGrid);
                m_targetGrids.Add(ti.TargetID, targetGrid);
                // Targets of the map_collab overlay type are plotted straight away.
                if (ti.AssetType == ProfileMapOverlayClass.map_collab)
                    m_gpsTracker.PlotAsset(assetID);

            }
        }

        /// <summary>
        /// Sets the title and rebuilds the tiles from m_collabTeam.members, so it needs a non-null
        /// team. A member whose asset is not in the repository is logged and left out of
        /// newTargets, so RemoveUnselected may take its tile away.
        /// </summary>
        private void RefreshAssetList()
        {
            lblTitle.Content = string.Format("RIOS GPS VIEWER ({0})", m_collabTeam.name);
            List<uint> newTargets = new List<uint>();
            if (m_gpsTracker != null)
            {
                Log.WriteNormal(ls, "List of Targets before change = " + m_gpsTracker.GetListofTargets());
            }
            else
            {
                Log.WriteNormal(ls, "m_gpsTracker is null in RefreshAssetList() ");
            }
            foreach (CollabTeamMember mem in m_collabTeam.members)
            {
                try
                {
                    uint assetId = mem.asset_id;
                    AssetID rAssetId = new AssetID(assetId);

                    Asset asset;
                    if (m_allAssets.TryGetAsset(rAssetId, out asset))
                    {
                        AddAsset(assetId, asset.AssetName);
                        newTargets.Add(assetId);
                    }
                    else
                    {
                        // Thrown only to reach the catch below, which logs the missing asset and
                        // moves on to the next member.
                        throw new Exception("Asset not found: " + rAssetId.Name);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(ls, ex);
                }
            }

            RemoveUnselected(newTargets);
            Log.WriteNormal(ls, "List of Targets after change = " + m_gpsTracker.GetListofTargets());
        }

        /// <summary>
        /// For each ID that GetTargetsToBeRemoved returns for newTargets, deletes the tracker
        /// target and removes its tile from the panel and from m_targetGrids.
        /// </summary>
        private void RemoveUnselected(List<uint> newTargets)
        {
            List<uint> toBeRemoved = m_gpsTracker.GetTargetsToBeRemoved(newTargets);
            foreach (uint id in toBeRemoved)
            {
                Log.WriteNormal(ls, "Removing target " + id.ToString());
                m_gpsTracker.DeleteTarget(id);
                if (m_targetGrids[id] != null)
                {
                    assetCollectionPanel.Children.Remove(m_targetGrids[id]);
                    m_targetGrids.Remove(id);
                }
            }

        }

        /// <summary>
        /// Tear-down run from the Closing handler. Handlers are detached and timers stopped before
        /// the Windows Forms host is disposed and the overlay de-initialised; then listeners are
        /// told through GPSViewerClosed and the status window is closed. Everything sits in one
        /// try, so a failure part way leaves the later steps undone, except for the target cleanup,
        /// which has its own try.
        /// </summary>
        private void Stop()
        {
            try
            {
                if (m_gpsWebRequest != null)
                {
                    m_gpsWebRequest.OnHTTPResponse -= GPSWebRequest_OnHTTPResponse;
                }

                // A separate try, so a tracker failure, including a tracker that was never
                // created, does not skip the rest of the tear-down.
                try
                {
                    m_gpsTracker.DeleteAllTargets();
                }
                catch (Exception ex)
                {
                    Log.WriteException(ls, ex);
                }

                if (m_collabTeam != null)
                {
                    m_collabTeam.PropertyChanged -= m_collabTeam_PropertyChanged;
                }

                MapCollabTeams.AllTeams.CollectionChangedEvent -= AllTeams_CollectionChangedEvent;

                gridWinhost.Children.Clear();
                windowsFormsHost1.Dispose();
                this.SizeChanged -= Window_SizeChanged;
                // Detached so that a later Close does not run Stop again.
                Closing -= GPSViewer_Closing;
                m_dispatcherTimer.Tick -= m_dispatcherTimer_Tick;
                m_timerMessage.Tick -= m_timerMessage_Tick;
                m_resizeTimer.Tick -= m_resizeTimer_Tick;
                m_dispatcherTimer.Stop();
                m_timerMessage.Stop();
                m_resizeTimer.Stop();
                if (m_syMapCtrlOverlay != null)
                {
                    m_syMapCtrlOverlay.DeInit();
                }
                if (GPSViewerClosed != null)
                {
                    // Carries the session GUID so the listener can tell which viewer closed.
                    GPSViewerClosed(this, new GPSViewerEventArgs(m_sessionGUID));
                }
                if (statusControl != null)
                {
                    statusControl.txtBlock1.Document.Blocks.Clear();
                    statusControl.Close();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        private void GPSViewer_Closing(object sender, CancelEventArgs e)
        {
            // Set before Stop so the close button ignores clicks during tear-down.
            m_isClosing = true;
            Stop();
        }

        /// <summary>
        /// Asks the RIOS session to refresh the stream; the target argument is 0.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                m_RSCPC.Send_MediaSessionCommand(m_sessionGUID, (uint)MediaSessionCommands.RefreshVideo, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unknown error occured.");
                Log.WriteException(ls, ex);
            }
        }
        /// <summary>
        /// On a collab net, edits a copy of the team in a dialog and, on OK, sends a Redraw map
        /// message carrying the edited copy; m_collabTeam itself is not changed here. Without a
        /// team, it asks the RIOS session to add assets instead.
        /// </summary>
        private void btnAddAsset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_collabTeam != null)
                {
                    var stream = new MemoryStream(500);
                    // A protobuf round trip through memory gives a separate object graph, so
                    // cancelling the dialog leaves the live team as it was. 500 is only the
                    // stream's initial capacity.
                    ProtoBuf.Serializer.Serialize(stream, m_collabTeam);
                    stream.Position = 0;
                    var teamCopy = ProtoBuf.Serializer.Deserialize<CollabTeam>(stream);
                    var oTeamVM = new MapCollabTeamVM(teamCopy, m_allAssets);
                    var oView = new MapCollabTeamView { DataContext = oTeamVM };
                    var opRes = oView.ShowDialog();
                    if (opRes == true)
                    {
                        var mgm = new MapMessage
                                  {
                                      op_type = MapOperationType.Redraw,
                                      collab_team = teamCopy
                                  };
                        GisMessageService.SendMapMessage(mgm);
                    }
                }
                else
                {
                    m_RSCPC.Send_MediaSessionCommand(m_sessionGUID, (uint)MediaSessionCommands.AddAssets, 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unknown error occured.");
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Adds a TCP test target whose ID and port both come from m_port. On the first call the
        /// target gets ID 8501 and port "8501", while m_port is already 8502 when the tile name
        /// "asset8502" is built.
        /// </summary>
        private void AddTestTCPAsset()
        {
            TargetInfo ti = new TargetInfo(m_allAssets);
            ti.TargetID = (uint) m_port;
            ti.Port = (m_port++).ToString();
            ti.TargetType = TargetTypes.TCPTarget;
            ti.StreetViewMe = false;
            Random rand = new Random();
            // Next(40) gives a colour index from 0 to 39.
            ti.ColorIndex = rand.Next(40);
            ti.SyMapControl = m_syMapCtrl;
            ti.TargetName = ti.Port;
            m_gpsTracker.AddTarget(ti);

            var targetGrid = GetTargetGrid(ti.TargetID, "asset" + m_port.ToString(), ti.ColorIndex, TargetKind.phone, ti.Port);
            assetCollectionPanel.Children.Add(targetGrid);
            m_targetGrids.Add(ti.TargetID, targetGrid);
        }

        /// <summary>
        /// Returns the position of the first byte equal to val, or the array length when none
        /// matches: for {7,9,7}, a val of 9 gives 1 and a val of 5 gives 3.
        /// </summary>
        int GetIndexOf(byte[] name, int val)
        {
            int i = 0;
            foreach (var findVal in name)
            {
                if (findVal == val)
                {
                    return i;
                }
                i++;
            }
            return name.Length;
        }

        /// <summary>
        /// Stores the state and colours the ed1 indicator: green-yellow for Connected, yellow for
        /// Connecting, and red with white text for any other state.
        /// </summary>
        void m_RSCPC_evtConnStateChanged(TCPIP.ClientConnectionState ccs)
        {
            m_clientConnState = ccs;

            ed1.ToolTip = "Connection To RIOS Client: " + ccs.ToString();

            if (ccs == TCPIP.ClientConnectionState.Connected)
            {
                ed1.Background = System.Windows.Media.Brushes.GreenYellow;
                ed1tb1.Foreground = System.Windows.Media.Brushes.Black;
            }
            else if (ccs == TCPIP.ClientConnectionState.Connecting)
            {
                ed1.Background = System.Windows.Media.Brushes.Yellow;
                ed1tb1.Foreground = System.Windows.Media.Brushes.Black;
            }
            else
            {
                ed1.Background = System.Windows.Media.Brushes.Red;
                ed1tb1.Foreground = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Shows the streaming URL and the logon site ID for diagnosis.
        /// </summary>
        private void ed2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("Service Url: " + m_serverURL + "\n" +
                            "Site ID: " + m_siteId.ToString());
        }

        /// <summary>
        /// Turns the data indicator green on the first data after an idle spell and restarts the
        /// one-minute watchdog on every call. Disabling before Start resets the countdown, so the
        /// timer fires only after a full minute with no data.
        /// </summary>
        private void DataReceived()
        {
            if (m_dataIdle)
            {
                ed2.Background = System.Windows.Media.Brushes.GreenYellow;
                ed2txt2.Foreground = System.Windows.Media.Brushes.Black;
                ed2.ToolTip = "Data Reception: Receiving (Some data within a minute.)";
                m_dataIdle = false;
            }

            m_timerMessage.Enabled = false;
            m_timerMessage.Start();
        }

        /// <summary>
        /// One-shot: stops itself and marks reception idle, so the next DataReceived turns the
        /// indicator green again.
        /// </summary>
        void m_timerMessage_Tick(object sender, EventArgs e)
        {
            m_timerMessage.Stop();
            ed2.Background = System.Windows.Media.Brushes.Red;
            ed2txt2.Foreground = System.Windows.Media.Brushes.White;
            ed2.ToolTip = "Data Reception: Idle (No data for more than a minute.)";
            m_dataIdle = true;
        }

        /// <summary>
        /// Builds a 96 by 30 tile filled with the colour at colorIndex in SyMapColors, so
        /// colorIndex must be a valid index there. Lbl1 shows the name normally; Lbl2, inside a
        /// thick green-yellow Border, is swapped in while the tile is pressed. The mouse handlers
        /// wired here call SendPTTMessage for targetId.
        /// </summary>
        private SyGrid GetTargetGrid(uint targetId, string name, int colorIndex, TargetKind targetKind, string lblValue)
        {
            SyGrid tg1 = new SyGrid();
            System.Drawing.Color bgColor = SyMapColors.GetColors()[colorIndex];
            // Converts the Windows Forms colour to a WPF colour channel by channel.
            Color bgColor2 = Color.FromArgb(bgColor.A, bgColor.R, bgColor.G, bgColor.B);
            tg1.Background = new SolidColorBrush(bgColor2);
            tg1.Name = name;
            tg1.Height = 30;
            tg1.Width = 96;
            tg1.Opacity = 1;
            tg1.TargetID = targetId;
            tg1.ColorIndex = colorIndex;

            tg1.MouseLeftButtonDown += targetGrid_MouseLeftButtonDown;
            tg1.MouseLeftButtonUp += targetGrid_MouseLeftButtonUp;
            tg1.MouseRightButtonUp += targetGrid_MouseRightButtonUp;
            tg1.MouseLeave += targetGrid_MouseLeave;

            Label lbl1 = new Label();
            lbl1.Name = "lbl1" + name;
            lbl1.HorizontalAlignment = HorizontalAlignment.Center;
            lbl1.VerticalAlignment = VerticalAlignment.Center;
            lbl1.Margin = new Thickness(2, 0, 2, 0);
            lbl1.FontSize = 10;
            lbl1.FontWeight = FontWeights.Bold;

            // These eleven indices get white label text and all others get black; the same list
            // appears in mm_ColorChanged and imgColorChoice_MouseLeftButtonUp and must match
            // there.
            switch (colorIndex)
            {
                case 0:
                case 3:
                case 6:
                case 7:
                case 8:
                case 10:
                case 20:
                case 25:
                case 33:
                case 38:
                case 39:
                    lbl1.Foreground = System.Windows.Media.Brushes.White;
                    break;
                default:
                    // All the rest
                    lbl1.Foreground = System.Windows.Media.Brushes.Black;
                    break;
            }

            lbl1.Content = lblValue;
            lbl1.ToolTip = lblValue;

            tg1.Children.Add(lbl1);
            tg1.Lbl1 = lbl1;

            tg1.Lbl2 = new Label();
            tg1.Lbl2.Name = "lbl2" + name;
            tg1.Lbl2.HorizontalAlignment = HorizontalAlignment.Center;
            tg1.Lbl2.VerticalAlignment = VerticalAlignment.Center;
            tg1.Lbl2.Margin = new Thickness(0, 0, 0, 0);
            tg1.Lbl2.FontSize = 8;
            tg1.Lbl2.FontWeight = FontWeights.Normal;
            // Lbl2 copies Lbl1's text colour, so the pressed state uses the same contrast.
            tg1.Lbl2.Foreground = lbl1.Foreground;
            tg1.Lbl2.Content = lblValue;
            tg1.Lbl2.ToolTip = lblValue;

            var bdr = new Border();
            bdr.Height = tg1.Height;
            bdr.Width = tg1.Width;
            bdr.BorderBrush = Brushes.GreenYellow;
            bdr.BorderThickness = new Thickness(6);
            bdr.Child = tg1.Lbl2;

            tg1.Bdr = bdr;

            return tg1;
        }

        /// <summary>
        /// Pressing swaps Lbl1 for the bordered Lbl2, sets BorderOn and sends SendPTTMessage with
        /// true for this target; GridBackToNormal undoes all three.
        /// </summary>
        private void targetGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                SyGrid tg1 = sender as SyGrid;
                tg1.Children.Remove(tg1.Lbl1);
                tg1.Children.Add(tg1.Bdr);
                tg1.BorderOn = true;

                m_RSCPC.SendPTTMessage(tg1.TargetID, true);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Leaving the tile counts as a release, so moving off while pressed still sends the
        /// matching false message.
        /// </summary>
        private void targetGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            GridBackToNormal(sender);
        }
        private void targetGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GridBackToNormal(sender);
        }
        /// <summary>
        /// Acts only when BorderOn is set, so a release or leave without a prior press sends
        /// nothing; otherwise it restores Lbl1 and sends SendPTTMessage with false.
        /// </summary>
        private void GridBackToNormal(object sender)
        {
            try
            {
                SyGrid tg1 = sender as SyGrid;
                if (tg1.BorderOn == true)
                {
                    tg1.Children.Remove(tg1.Bdr);
                    tg1.BorderOn = false;
                    tg1.Children.Add(tg1.Lbl1);

                    m_RSCPC.SendPTTMessage(tg1.TargetID, false);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Opens the per-asset menu as a modal dialog; its events handle colour, street view,
        /// removal, info window and video for this tile. The second argument tells the menu whether
        /// a collab team is active.
        /// </summary>
        private void targetGrid_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var mm = new MainMenu(sender as SyGrid, m_collabTeam != null, m_allAssets);
                mm.RgeColorChanged += mm_ColorChanged;
                mm.RgeStreetViewAssetChanged += mm_RgeStreetViewAssetChanged;
                mm.RgeRemoveAsset += mm_RgeRemoveAsset;
                mm.RgeToggleInfoWindow += mm_RgeToggleInfoWindow;
                mm.RgeShowVideo += mm_RgeShowVideo;

                mm.Owner = this;
                mm.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                mm.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }
        private void imageZoomIn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_syMapCtrl.ZoomIn();
        }

        private void imageZoomOut_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            m_syMapCtrl.ZoomOut();
        }

        /// <summary>
        /// The current state is read from the tooltip text; DoInfoWindow then flips it and rewrites
        /// the tooltip, so the tooltip prefix carries the state between clicks.
        /// </summary>
        private void imageInfoBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DoInfoWindow(imageInfoBox.ToolTip.ToString().StartsWith("All InfoWindows Enabled"));
        }

        private void imageTracking_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DoAutoTracking(imageTracking.ToolTip.ToString().StartsWith("Auto-Tracking Enabled"));
            }
            catch (Exception ex)
            {
                Log.WriteError(ls, ex.Message);
            }
        }

        /// <summary>
        /// Opens the settings window non-modally with the current GPS config.
        /// </summary>
        private void imageGpsSettings_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var gpsviewSettings = new GpsViewerSettings();
                gpsviewSettings.zenleMexConfig1.Config = GpsViewHelper.GetGpsConfig();
                gpsviewSettings.Show();
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
                MessageBox.Show("Error with GpsViewerSettings", "Error - GgpViewerSettings");
            }
        }

        private void imageMyLocation_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DoMyLocation(imageMyLocation.ToolTip.ToString().StartsWith("My Location On"));
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        private void imageZoomAuto_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DoAutoZoom(imageZoomAuto.ToolTip.ToString().StartsWith("Auto-Zoom Enabled"));
            }
            catch (Exception ex)
            {
                Log.WriteError(ls, ex.Message);
            }
        }

        private BitmapImage GetImage(string imageStr)
        {
            return BitmapTools.GetBitmapImage(@"pack://application:,,,/CHWCommon;component/Resources/" + imageStr);
        }

        /// <summary>
        /// isEnabled is the current state: true turns all info windows off and false turns them on,
        /// with a matching tooltip and icon. The tooltip must begin exactly with "All InfoWindows
        /// Enabled" for the click handler to read it as on.
        /// </summary>
        private void DoInfoWindow(bool isEnabled)
        {
            if (isEnabled)
            {
                m_gpsTracker.ShowAllInfoWindows(false);
                imageInfoBox.ToolTip = "All InfoWindows Disabled" + "\r\n" + "" + "\r" + "\u0008-> Click to Enable.";
                imageInfoBox.Source = GetImage("bubbleInfo.png");
            }
            else
            {
                m_gpsTracker.ShowAllInfoWindows(true);
                imageInfoBox.ToolTip = "All InfoWindows Enabled" + "\r\n" + "" + "\r" + "\u0008-> Click to Disable.";
                imageInfoBox.Source = GetImage("bubbleInfoGreen.png");
            }

        }

        /// <summary>
        /// isOn is the current state: true turns My Location off and false turns it on, and the
        /// tooltip text "My Location On" marks the on state for the next click.
        /// </summary>
        private void DoMyLocation(bool isOn)
        {
            if (isOn)
            {
                m_gpsTracker.IsMyLocation = false;
                imageMyLocation.ToolTip = "My Location Off " + "\r\n" + "" + "\r\n" + "" + "Click to turn On";
                imageMyLocation.Source = GetImage("myloc.png");
            }
            else
            {
                m_gpsTracker.IsMyLocation = true;
                imageMyLocation.ToolTip = "My Location On " + "\r\n" + "" + "\r\n" + "" + "Click to turn Off";
                imageMyLocation.Source = GetImage("mylocgreen.png");
            }

        }

        /// <summary>
        /// The same flip pattern for auto-zoom, with "Auto-Zoom Enabled" at the start of the
        /// tooltip marking the on state.
        /// </summary>
        private void DoAutoZoom(bool isEnabled)
        {
            if (isEnabled)
            {
                m_gpsTracker.IsAutoZoom = false;
                imageZoomAuto.ToolTip =
                    "Auto-Zoom Disabled" + "\r\n" + "" + "\r\n" +
                    "" + "-> Click to Enable." + "\r\n" +
                    "" + "-> When enabled, the map is zoomed to fit the assets automatically and Auto-Tracking functionality is overridden." + "\r\n" +
                    "" + "-> When disabled, the map not zoomed to fit the assets but Auto-Tracking functionality takes over if it is enabled.";
                imageZoomAuto.Source = GetImage("zoomAuto.png");
            }
            else
            {
                m_gpsTracker.IsAutoZoom = true;
                imageZoomAuto.ToolTip =
                    "Auto-Zoom Enabled" + "\r\n" + "" + "\r\n" +
                    "" + "-> Click to Disable." + "\r\n" +
                    "" + "-> When enabled, the map is zoomed to fit the assets automatically and Auto-Tracking functionality is overridden." + "\r\n" + "" +
                    "-> When disabled, the map is not zoomed-in to fit the assets but Auto-Tracking functionality takes over if it is enabled.";
                imageZoomAuto.Source = GetImage("zoomAutoGreen.png");
            }
        }

        /// <summary>
        /// The same flip pattern for auto-tracking, with "Auto-Tracking Enabled" at the start of
        /// the tooltip marking the on state.
        /// </summary>
        private void DoAutoTracking(bool isEnabled)
        {
            if (isEnabled)
            {
                m_gpsTracker.IsAutoTracking = false;
                imageTracking.ToolTip =
                    "Auto-Tracking Disabled " + "\r\n" + "" + "\r\n" +
                    "" + "-> Click to Enable." + "\r\n" +
                    "" + "-> When enabled, the map is panned to the active assets keeping the current zoop level but overridden by Auto-Zoom functionality if it is enabled." + "\r\n" + "" +
                    "-> When disabled, it allows you to move out of the active area even if the assets are still moving.";
                imageTracking.Source = GetImage("tracking.png");
            }
            else
            {
                m_gpsTracker.IsAutoTracking = true;
                imageTracking.ToolTip =
                    "Auto-Tracking Enabled " + "\r\n" + "" + "\r\n" +
                    "" + "-> Click to Disable." + "\r\n" +
                    "" + "-> When enabled, the map is panned to the active assets keeping the current zoop level but overridden by Auto-Zoom functionality if it is enabled." + "\r\n" + "" +
                    "-> When disabled, it allows you to move out of the active area even if the assets are still moving.";
                imageTracking.Source = GetImage("trackinggreen.png");
            }
        }
        /// <summary>
        /// Asks the RIOS session to show video for this tile's target, but only while the client
        /// connection is marked Connected.
        /// </summary>
        void mm_RgeShowVideo(object sender, RgeAssetEventArgs e)
        {
            try
            {
                if (m_clientConnState == TCPIP.ClientConnectionState.Connected)
                {
                    m_RSCPC.Send_MediaSessionCommand(m_sessionGUID, (uint)MediaSessionCommands.ShowVideo, e.TargetGrid.TargetID);
                }
                else
                {
                    MessageBox.Show("Lost connection to Rios Client");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unknown error occured.");
                Log.WriteException(ls, ex);

            }
        }

        /// <summary>
        /// Toggles the map info window of this one target.
        /// </summary>
        void mm_RgeToggleInfoWindow(object sender, RgeAssetEventArgs e)
        {
            try
            {
                m_gpsTracker.ToggleInfoWindow(e.TargetGrid.TargetID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        void mm_RgeRemoveAsset(object sender, RgeAssetEventArgs e)
        {
            try
            {
                // The tile is removed from the panel and from m_targetGrids, so a later
                // AddAsset can add this ID again.
                m_gpsTracker.DeleteTarget(e.TargetGrid.TargetID);
                assetCollectionPanel.Children.Remove(e.TargetGrid);
                m_targetGrids.Remove(e.TargetGrid.TargetID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Hands this target to the tracker for street view.
        /// </summary>
        void mm_RgeStreetViewAssetChanged(object sender, RgeAssetEventArgs e)
        {
            try
            {
                m_gpsTracker.SetStreetViewForAsset(e.TargetGrid.TargetID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Applies a colour chosen in the menu to the tile background, both labels' text colour,
        /// the tracker's marker colour and the asset's saved GpsColorIndex, which AddAsset reads
        /// when the tile is built again.
        /// </summary>
        void mm_ColorChanged(object sender, RgeColorChangedEventArgs e)
        {
            try
            {
                var scb = new SolidColorBrush(e.UncColor);
                e.TargetGrid.Background = scb;
                var colorIndex = e.ColorIndex;
                e.TargetGrid.ColorIndex = colorIndex;

                m_gpsTracker.UpdateColor(e.TargetGrid.TargetID, colorIndex);

                switch (colorIndex)
                {
                    case 0:
                    case 3:
                    case 6:
                    case 7:
                    case 8:
                    case 10:
                    case 20:
                    case 25:
                    case 33:
                    case 38:
                    case 39:
                        e.TargetGrid.Lbl1.Foreground = System.Windows.Media.Brushes.White;
                        e.TargetGrid.Lbl2.Foreground = System.Windows.Media.Brushes.White;
                        break;

                    default:
                        // All the rest
                        e.TargetGrid.Lbl1.Foreground = System.Windows.Media.Brushes.Black;
                        e.TargetGrid.Lbl2.Foreground = System.Windows.Media.Brushes.Black;
                        break;
                }

                Asset asset;
                if(m_allAssets.TryGetAsset(new AssetID(e.TargetGrid.TargetID), out asset))
                {
                    // Saved on the asset, so the colour survives removing and re-adding the tile.
                    asset.AssetLocalConfig.GpsColorIndex = colorIndex;
                }

            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Colour picker for a Grid whose Tag holds the target ID as text. It recolours the grid
        /// and the tracker target, and sets the text colour of the last Label found among the
        /// grid's children.
        /// </summary>
        private void imgColorChoice_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Grid gd = (sender as Image).Parent as Grid;
                ColorPick colorPick = new ColorPick();
                colorPick.Owner = this;
                colorPick.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                colorPick.Margin = new Thickness(0, 0, 0, 0);
                colorPick.ShowDialog();

                if (colorPick.Success == true)
                {
                    var scb = new SolidColorBrush(colorPick.UncColor);
                    gd.Background = scb;
                    // UInt32.Parse throws if the Tag is not a number; the catch then shows the
                    // error.
                    uint targetId = UInt32.Parse(gd.Tag.ToString());
                    int colorIndex = colorPick.ColorIndex;
                    m_gpsTracker.UpdateColor(targetId, colorPick.ColorIndex);
                    Label lbl1 = null;
                    foreach (var item in gd.Children)
                    {
                        // Compares the exact type name, so subclasses of Label do not match, and
                        // the loop keeps the last match.
                        if (item.GetType().FullName == "System.Windows.Controls.Label")
                        {
                            lbl1 = item as Label;
                        }
                    }
                    if (lbl1 != null)
                    {
                        switch (colorIndex)
                        {
                            case 0:
                            case 3:
                            case 6:
                            case 7:
                            case 8:
                            case 10:
                            case 20:
                            case 25:
                            case 33:
                            case 38:
                            case 39:
                                lbl1.Foreground = System.Windows.Media.Brushes.White;
                                break;
                            default:
                                // All the rest
                                lbl1.Foreground = System.Windows.Media.Brushes.Black;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error occured. " + ex.Message);
            }
        }

        /// <summary>
        /// Lets the tracker adjust the map to the new window size, once the tracker exists.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (m_gpsTracker != null)
                {
                    m_gpsTracker.ClientSizeChanged();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }


        }
        #endregion Auxiliary Methods

        #region RIOS GIS handling

        /// <summary>
        /// Converts a received map object to draw options by its obj_type and adds or updates it on
        /// the draw tool; types not listed leave the options null, and nothing is drawn.
        /// </summary>
        private void AddUpdateMapObj(MapObject mobj)
        {
            try
            {

                SyMapObjOptions syMapObjOpt = null;
                switch ((MapItemType)mobj.obj_type)
                {
                    case MapItemType.PUSHPIN:
                        syMapObjOpt = GpsMapObjConverter.GetPushpinOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.CIRCLE:
                        syMapObjOpt = GpsMapObjConverter.GetCircleOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.PATH:
                        syMapObjOpt = GpsMapObjConverter.GetMapPathOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.POLYLINE:
                        syMapObjOpt = GpsMapObjConverter.GetMapPolylineOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.LINE:
                        syMapObjOpt = GpsMapObjConverter.GetLineOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.POLYGON:
                        syMapObjOpt = GpsMapObjConverter.GetPolygonOptions(mobj, m_allAssets);
                        break;
                    case MapItemType.RECTANGLE:
                        syMapObjOpt = GpsMapObjConverter.GetRectangleOptions(mobj, m_allAssets);
                        break;
                }

                if (syMapObjOpt != null)
                {
                    m_syMapCtrl.DrawTool.LiveAddorUpdateDrawItem(syMapObjOpt);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Entry point for protobuf-encoded map messages. Add and Update draw one object, Remove
        /// deletes by GUID, RequestAllObjects draws each object in the reply, and
        /// AssetLocationUpdate moves an asset; other types are ignored. There is no try here, so
        /// deserialisation errors reach the caller.
        /// </summary>
        public void ProcessMapMessage(byte[] data)
        {
            var mgm = ProtoBuf.Serializer.Deserialize<MapMessage>(new MemoryStream(data));
            switch (mgm.op_type)
            {
                case MapOperationType.Add:
                case MapOperationType.Update:
                    AddUpdateMapObj(mgm.map_object);
                break;
                case MapOperationType.Remove:
                    // obj_id must hold the 16 bytes of a Guid, the same form
                    // DrawTool_SyDrawItemEvent sends with ToByteArray.
                    m_syMapCtrl.DrawTool.LiveDeleteItem(new Guid(mgm.obj_id));
                break;
                case MapOperationType.RequestAllObjects:
                    foreach (var item in mgm.map_objects)
                    {
                        AddUpdateMapObj(item);
                    }
                break;
                // The location goes through UpdateAssetLocation, which also refreshes the data
                // indicator.
                case MapOperationType.AssetLocationUpdate:
                    var loc = mgm.asset_location;
                    UpdateAssetLocation(loc);
                    break;
                default:
                break;
            }
        }

        /// <summary>
        /// Counts as data for the reception indicator even before the tracker exists.
        /// </summary>
        public void UpdateAssetLocation(Location loc)
        {
            DataReceived();
            if (m_gpsTracker != null)
            {
                m_gpsTracker.OnData_SingleLocationUpdate(loc);
            }
        }

        /// <summary>
        /// Sends local drawing changes to the collab net. Adds and updates carry the converted
        /// MapObject, while a removal carries only the item's GUID bytes and leaves map_object
        /// null. An unknown operation throws before sending and is logged, so nothing goes out.
        /// </summary>
        void DrawTool_SyDrawItemEvent(SyDrawEventArgs e)
        {
            try
            {
                MapObject mo = null;
                if (e.SyMapOperation != SyMapOperation.Remove)
                {
                    switch (e.SyMapObjOptions.DrawItemType)
                    {
                        case DrawItemType.Pushpin:
                        mo = GpsMapObjConverter.GetMapMapMarker(e.SyMapObjOptions as SyPushpinOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Circle:
                        mo = GpsMapObjConverter.GetMapCircle(e.SyMapObjOptions as SyCircleOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Scribble:
                        // Scribbles and paths both go out as map paths.
                        case DrawItemType.Path:
                        mo = GpsMapObjConverter.GetMapPath(e.SyMapObjOptions as SyPolylineOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Rectangle:
                        mo = GpsMapObjConverter.GetMapRectangle(e.SyMapObjOptions as SyPolygonOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Polygon:
                        mo = GpsMapObjConverter.GetMapPolygon(e.SyMapObjOptions as SyPolygonOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Polyline:
                        mo = GpsMapObjConverter.GetMapPolyline(e.SyMapObjOptions as SyPolylineOptions, m_allAssets.MyAssetID);
                        break;
                        case DrawItemType.Line:
                        mo = GpsMapObjConverter.GetMapLine(e.SyMapObjOptions as SyPolylineOptions, m_allAssets.MyAssetID);
                        break;
                    }
                }
                // map_net_id routes the message to this viewer's collab net.
                var mgm = new MapMessage()
                          {
                              map_net_id = m_collabNetID,
                              map_object = mo
                          };
                switch (e.SyMapOperation)
                {
                    case SyMapOperation.Add:
                        mgm.op_type = MapOperationType.Add;
                        break;
                    case SyMapOperation.Update:
                        mgm.op_type = MapOperationType.Update;
                        break;
                    case SyMapOperation.Remove:
                        // Uses the draw item's own GUID, the form ProcessMapMessage reads back for
                        // Remove.
                        mgm.obj_id = e.SyMapObjOptions.ID.ToByteArray();
                        mgm.op_type = MapOperationType.Remove;
                        break;
                    default:
                    throw new ArgumentOutOfRangeException();
                }
                GisMessageService.SendMapMessage(mgm);
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }
        #endregion RIOS GIS handling

        #region GPS Data Handling

        /// <summary>
        /// Set to true in the constructor and read when the map has loaded.
        /// </summary>
        public bool UseHttp {get;set;}

        /// <summary>
        /// Marks data received, queues the chunk and drains the queue at once, so chunks are parsed
        /// in arrival order.
        /// </summary>
        private void GPSWebRequest_OnHTTPResponse(byte[] buffer, int len)
        {
            try
            {
                DataReceived();
                m_httpParts.Enqueue(buffer);
                ProcessQueue();
            }
            catch (Exception ex)
            {
                Log.WriteError(ls, ex.Message);
            }
        }

        /// <summary>
        /// Parses a stream of header blocks, each followed by a body. In PROC_TYPE, bytes build a
        /// line without CR or LF; at LF a Content-Type or Content-Length line is stored, and a
        /// blank line starts the body. In PROC_DATA, bytes fill m_content until m_content_size is
        /// reached, and the body then goes to onGPSData. All parser state lives in fields, so a
        /// message can span chunks. An exception stops the loop, and chunks still queued wait for
        /// the next call.
        /// </summary>
        private void ProcessQueue()
        {
            try 
            {
                // Drains every queued chunk; each byte is handled by whichever state is in force
                // when it arrives.
                while (m_httpParts.Count > 0)
                {
                    var parts = m_httpParts.Dequeue();

                    foreach (byte currByte in parts)
                    {
                        switch (m_PState)
                        {
                            case PHSTATE.PROC_TYPE:
                                // Convert.ToChar maps each byte to the char with the same code, so
                                // header bytes are read as Latin-1.
                                char cval = Convert.ToChar(currByte);

                                switch (cval)
                                {
                                    case '\n':
                                        break;

                                    case '\r':
                                        break;

                                    default:
                                        m_Sbuffer += cval.ToString();
                                        break;
                                }

                                // Only LF ends a line; CR is dropped above, so CRLF and bare LF
                                // endings give the same line.
                                if (cval == '\n')
                                {
                                    // The value is taken as everything after the first 14
                                    // characters, so the header name is expected at the start of
                                    // the line.
                                    if (m_Sbuffer.IndexOf("Content-Type: ") > -1)
                                    {
                                        m_Sbuffer = m_Sbuffer.Remove(0, ("Content-Type: ").Length);
                                        m_content_type = m_Sbuffer;
                                    }
                                    else if (m_Sbuffer.IndexOf("Content-Length: ") > -1)
                                    {
                                        m_Sbuffer = m_Sbuffer.Remove(0, ("Content-Length: ").Length);
                                        m_content_length = m_Sbuffer;
                                        // Int32.Parse throws on text that is not a whole number;
                                        // like the negative check below, that ends the current
                                        // ProcessQueue call through the outer catch.
                                        int i_cont_len = Int32.Parse(m_content_length);
                                        if (i_cont_len < 0)
                                        {
                                            throw new FormatException("Invalid Content-Length: " + m_content_length);
                                        }
                                        // The buffer grows as the body arrives
                                        m_content_size = i_cont_len;
                                        m_content = new byte[0];
                                    }
                                    else if (m_Sbuffer.Trim() == "")
                                    {
                                        // An empty body has no bytes to read, so header parsing
                                        // carries on with the next message.
                                        m_PState = m_content_size > 0 ? PHSTATE.PROC_DATA : PHSTATE.PROC_TYPE;
                                        // Body writing always starts at index 0 of m_content.
                                        m_datalen = 0;
                                    }

                                    // Each finished line is discarded after it has been checked,
                                    // whatever it held.
                                    m_Sbuffer = "";
                                }
                                break;

                            case PHSTATE.PROC_DATA:

                                // Doubles the buffer when it is full, capped at m_content_size.
                                // For a size of 10 the length goes 0, 1, 2, 4, 8, 10, so at the
                                // end m_content is exactly the body length.
                                if (m_datalen == m_content.Length && m_datalen < m_content_size)
                                {
                                    Array.Resize(ref m_content, (int)Math.Min((long)m_content_size, Math.Max(1L, 2L * m_content.Length)));
                                }

                                m_content[m_datalen++] = currByte;

                                // On a full body the parser is reset to header mode before the
                                // callback, so the next byte starts a new header line.
                                if (m_datalen == m_content_size)
                                {
                                    m_datalen = 0;
                                    // Clears the stored header text; m_content_size keeps its
                                    // value.
                                    m_content_type = "";
                                    m_content_length = "";
                                    m_PState = PHSTATE.PROC_TYPE;

                                        onGPSData(m_content);
                                }

                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
                LogLine("!Exception! : " + ex.Message);
            }
        }

        /// <summary>
        /// A first byte of 8 marks a group message, passed whole to the tracker; anything else is
        /// read as ASCII text in the legacy single-position format and is also shown in the ed2
        /// tooltip. The parser calls this only after PROC_DATA, which needs m_content_size above
        /// zero, so the body has at least one byte.
        /// </summary>
        private void onGPSData(byte[] buffer)
        {
            if (buffer[0] == 8) // Its a Group message
            {
                m_gpsTracker.OnData_MultiLocationUpdate(buffer);
            }
            else
            {
                // Its an Legacy single GPS coordinates
                string sdata = System.Text.Encoding.ASCII.GetString(buffer);

                ed2.ToolTip = "Data: [" + sdata + "]";

                m_gpsTracker.OnData_LegacyLocation(sdata);
            }
        }

        /// <summary>
        /// Shows the message in the data indicator's tooltip as well as writing it to the log.
        /// </summary>
        private void LogLine(string s)
        {
            ed2.ToolTip = s;
            Log.WriteNormal(ls, s);
        }


        #endregion GPS Data Handling

        # region Event handlers

        /// <summary>
        /// Raised by Stop with this viewer's session GUID.
        /// </summary>
        public event GPSViewerCloseHandler GPSViewerClosed;
        /// <summary>
        /// Raised when startup in the map loaded handler finishes.
        /// </summary>
        public event EventHandler GPSViewerLoaded;

        /// <summary>
        /// The net ID given to Initialize.
        /// </summary>
        public uint CollabNetID
        {
            get { return m_collabNetID; }
        }
        public Guid SessionGUID
        {
            get { return m_sessionGUID; }
        }
        public bool IsGPSViewerLoaded
        {
            get { return m_isLoaded; }
        }

        #endregion Event handlers
        #region accessors
        internal GPSTracker GpsTracker
        {
            get{ return m_gpsTracker; }
        }
        #endregion accessors

        /// <summary>
        /// Ignored once closing has begun.
        /// </summary>
        private void image1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!m_isClosing)
            {
                Close();
            }
        }

        private void image2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                WindowState = System.Windows.WindowState.Normal;
            }
            else
            {
                WindowState = System.Windows.WindowState.Maximized;
            }
        }

        private void image3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Lets the title area drag the window; DragMove needs the left button to be held down.
        /// </summary>
        private void labelTop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Double-clicking the title toggles between maximised and normal, as image2 does.
        /// </summary>
        private void labelTop_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (WindowState == System.Windows.WindowState.Maximized)
            {
                WindowState = System.Windows.WindowState.Normal;
            }
            else
            {
                WindowState = System.Windows.WindowState.Maximized;
            }
        }

    }
}
