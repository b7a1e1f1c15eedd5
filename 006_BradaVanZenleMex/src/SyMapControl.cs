/*
 * Hosts several interchangeable map engines in one Windows Forms user control and keeps them in
 * step. InitMaps builds one IMaps component per enabled config, dropping online engines when a TCP
 * probe fails. A one-shot 5 ms timer then awaits each engine's LoadMap in turn, and a 100 ms timer
 * polls LoadProgress until nothing is in progress, when LoadComplete drops failed engines, picks
 * the current one and SyMapLoaded is raised. Circles, polylines, polygons, arrows and pushpins are
 * wrapped in Sy* objects that map each engine's MapConfig to that engine's native object, and the
 * wrappers are tracked in _allMapObjs so GetOutline can frame them. The Geo*_Add and Geo*_Update
 * calls act on the current engine while a shape is drawn, and the Geo*_Finalize calls copy it to
 * the other loaded engines; most other calls fan out to every engine, and engine events are
 * re-raised by this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Threading.Tasks;
using BradaVan.Global;
using BradaVan.Common.Visual;
using BradaVan.Global.Help;
using BradaVan.Global.TCPIP;
using BradaVan.Common.Visual.PrintScreen;
using BradaVan.Global.Tools;
using BradaVan.ZenleMex.Draw;

namespace BradaVan.ZenleMex
{
    public class SyMapControl : System.Windows.Forms.UserControl
    {
        public string StatusMsg = "";
        /// <summary>
        /// Log source name passed with every Log.Write* call this control makes; tile and idle
        /// traces go to LsEvents instead.
        /// </summary>
        string _ls = "ZenleMex//SyMapControl";
        /// <summary>
        /// Separate named log source used only by the TilesLoaded and MapIdle forwarders.
        /// </summary>
        LogSource LsEvents = LogSource.CreateNamed("ZenleMex//Events");
        /// <summary>
        /// Started once loading settles; its 1000 ms tick stops it and nudges the control's size so
        /// that engines repaint.
        /// </summary>
        Timer _afterLoadedTimer = new Timer();
        /// <summary>
        /// Polls every 100 ms after LoadMaps has asked each engine to load, and stops on the first
        /// tick that finds no engine with LoadInProgress.
        /// </summary>
        Timer _waitForMapsToLoadTimer = new Timer();
    
        /// <summary>
        /// Set by InitMaps; MapsToLoad, MapTypes and the SMTP settings are read from it later, so
        /// icon production, AreMapsLoaded and printing need InitMaps to have run.
        /// </summary>
        SyMapConfig _syMapParams;
        /// <summary>
        /// Pin placed by the address search; it is replaced on each successful search, set to null
        /// once deleted, and null before any search.
        /// </summary>
        SyPushpin _pushpinAddress;
        /// <summary>
        /// Address entry panel, shown inside _toolDrop below the toolbar; its SearchClicked event
        /// starts a lookup.
        /// </summary>
        SearchAddress _sa;
        ToolStripDropDown _toolDrop;
    
        /// <summary>
        /// Every wrapper returned by an *_Add method is kept here until the matching delete method
        /// removes it; GetOutline merges their outlines to frame the view.
        /// </summary>
        List<SyMapObj> _allMapObjs;
        /// <summary>
        /// Engine that is shown and that current-only calls target. It stays null until
        /// CreateAndAddMap meets a default config or LoadComplete picks one, so methods that
        /// dereference it without a check throw before that.
        /// </summary>
        IMaps _currentMapCpnt;
        /// <summary>
        /// One engine per MapConfig; each wrapper stores its native objects under the same
        /// MapConfig keys, so an engine finds its own object with
        /// wrapper.XxxObj[mapCpnt.MapConfig].
        /// </summary>
        Dictionary<MapConfig, IMaps> _allMapCpnts;
        /// <summary>
        /// Set once the load poll finishes, whether LoadComplete succeeded or threw, and cleared by
        /// DeinitMaps; GoToOutline and GoToOutlineForTracks do nothing while it is false.
        /// </summary>
        bool _loaded;
    
        #region public events
        /// <summary>
        /// Engine events reach these through the mapCpnt_* forwarders below, which pass the engine,
        /// not this control, as sender.
        /// </summary>
        public event EventHandler AfterViewChange;
        public event EventHandler MapIdle;
        public event EventHandler TilesLoaded;
        /// <summary>
        /// Selection Change.
        /// </summary>
        public event SelectionChangeHandler SelectionChange;
        /// <summary>
        /// Before Double Click.
        /// </summary>
        public event BeforeDblClickHandler BeforeDblClick;
        /// <summary>
        /// Double clicked.
        /// </summary>
        public event SyMapMouseDoubleClickHandler SyMapDoubleClick;
        /// <summary>
        /// Mouse down.
        /// </summary>
        public event SyMapMouseDownHandler SyMapMouseDown;
        /// <summary>
        /// Mouse move
        /// </summary>
        public event SyMapMouseMoveHandler SyMapMouseMove;
        /// <summary>
        /// Status message.
        /// </summary>
        public event SyMapStatusMessageHandler SyMapStatusMessage;
        /// <summary>
        /// Loaded.
        /// </summary>
        public event EventHandler SyMapLoaded;
        /// <summary>
        /// Map Engine Changed.
        /// </summary>
        public event EventHandler MapEngineChanged;
        /// <summary>
        /// Locate address changed.
        /// </summary>
        public event EventHandler<SyMapLocateAddressEventArgs> LocateAddressChanged;
        #endregion
    
        /// <summary>
        /// Builds the designer UI, the address dropdown and the selector hookup; no engine exists
        /// until InitMaps is called.
        /// </summary>
        public SyMapControl()
        {
            this.InitializeComponent();
    
            SyMapFiles.Export();
    
            _allMapCpnts = new Dictionary<MapConfig, IMaps>();
            _allMapObjs = new List<SyMapObj>();
    
            _sa = new SearchAddress();
            _sa.SearchClicked += new EventHandler(sa_SearchClicked);
            // Takes the panel's designed size as its minimum so that the dropdown host does not
            // shrink it.
            _sa.MinimumSize = _sa.Size;
            _toolDrop = new ToolStripDropDown();
            // The search panel is wrapped in a ToolStripControlHost so that it can sit inside a
            // ToolStripDropDown opened under the toolbar.
            ToolStripControlHost item = new ToolStripControlHost(_sa);
            _toolDrop.Items.Add(item);
    
            // Engine switching from the UI goes through this handler; DeinitMaps detaches the same
            // handler.
            comboBoxMaps1.SelectedChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboBoxMaps1_SelectedChanged);
            toolStrip1.Renderer = new Common.Visual.SyToolStripRenderer();
            // The drawing row starts hidden: 26 px is the toolbar row alone, and btnDraw_Click
            // uses 52 to show the 26 px drawing tool beneath it.
            syDrawTool1.Visible = false;
            splitContainer1.SplitterDistance = 26;
    
            // Collapses the side panel that ToggleDrawItemsControl fills on demand.
            ClearDrawItemsControl();
        }
    
        #region internal methods
    
        /// <summary>
        /// Stores the config, creates and registers the engines, then wires and arms the timers
        /// that drive the asynchronous load, and finally initializes the drawing tool; call it once
        /// before other map calls.
        /// </summary>
        public void InitMaps(SyMapConfig syMapConfig)
        {
            _syMapParams = syMapConfig;
    
            // Reachability is probed only when some config in MapsToLoad, enabled or not, is Bing,
            // Google or Esri; the probe is a TCP connection to a fixed public web host on port 80.
            bool noInternet = false;
            if(_syMapParams.MapsToLoad.Any(m=> m.Type == SyMapType.BingMaps || m.Type == SyMapType.GoogleMaps || m.Type == SyMapType.EsriMaps))
            {
                if(!TcpSocketTest.Test("www.google.com", 80))
                    noInternet = true;
            }
            foreach (var m in _syMapParams.MapsToLoad)
            {
                // Disabled configs are skipped entirely and never reach the selector.
                if (m.IsEnabled)
                {
                    if (noInternet)
                    {
                        // Without a connection, Bing and Google configs are reported and skipped;
                        // GoogleEarth, MapPoint and custom configs are not affected by the probe.
                        if (m.Type == SyMapType.BingMaps || m.Type == SyMapType.GoogleMaps)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append("No internet connection. Discarding ");
                            sb.Append(m.Type.ToString());
                            sb.Append(" (Map Name = '");
                            sb.Append(m.Name);
                            sb.Append("')");
                            OnSyMapStatusMessage(sb);
                            continue;
                        }
                        else if (m.Type == SyMapType.EsriMaps)
                        {
                            // Offline, an Esri config stays only if its Esri_MapType option parses
                            // to LocalFolder; Enum.Parse throws for text that isn't an EsriMapType
                            // name, and this method has no catch around it.
                            if ((EsriMapType)Enum.Parse(typeof(EsriMapType), m.Options[MapOptions.Esri_MapType]) == EsriMapType.LocalFolder)
                            {
                                string localPath = m.Options[MapOptions.Esri_Uri];
                                // The folder must exist and hold both conf.cdi and conf.xml, e.g.
                                // Esri_Uri "C:\tiles" needs "C:\tiles\conf.cdi" and
                                // "C:\tiles\conf.xml"; these checks run only when the probe
                                // failed.
                                if (Directory.Exists(localPath))
                                {
                                    string confPath = localPath + "\\conf.xml";
                                    if (!File.Exists(localPath + "\\conf.cdi") || !File.Exists(confPath))
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        sb.Append("Location exists but does not contain expected config files. Discarding ");
                                        sb.Append(m.Type.ToString());
                                        sb.Append(" (Map Name='");
                                        sb.Append(m.Name);
                                        sb.Append("')");
                                        OnSyMapStatusMessage(sb);
                                        continue;
                                    }
                                }
                                else
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("Location doesn't exist. Discarding ");
                                    sb.Append(m.Type.ToString());
                                    sb.Append(" (Map Name = '");
                                    sb.Append(m.Name);
                                    sb.Append("')");
                                    OnSyMapStatusMessage(sb);
                                    continue;
                                }
                            }
                            else
                            {
                                // Non-local Esri sources are dropped offline, like Bing and
                                // Google.
                                StringBuilder sb = new StringBuilder();
                                sb.Append("No internet connection. Discarding ");
                                sb.Append(m.Type.ToString());
                                sb.Append(" (Map Name = '");
                                sb.Append(m.Name);
                                sb.Append("')");
                                OnSyMapStatusMessage(sb);
                                continue;
                            }
                        }
                    }
                    // The selector lists only configs for which an engine was created now or was
                    // already registered.
                    if (CreateAndAddMap(m))
                    {
                        comboBoxMaps1.AddMapToComboBox(m);
                    }
                }
            }
    
            // The handlers are attached here, so the tick chain is: _timer fires once after about
            // 5 ms and runs LoadMaps, LoadMaps starts the 100 ms poll, and the poll starts the
            // 1000 ms after-load timer.
            _afterLoadedTimer.Tick += new EventHandler(m_afterLoadedTimer_Tick);
            _afterLoadedTimer.Interval = 1000;
    
            // Loading is deferred to a timer tick, so InitMaps returns before any engine begins
            // loading.
            _timer = new Timer();
            _timer.Interval = 5;
            _timer.Tick += new EventHandler(m_timer_Tick);
            _timer.Start();
    
            _waitForMapsToLoadTimer.Interval = 100;
            _waitForMapsToLoadTimer.Tick += new System.EventHandler(m_waitForMapsToLoadTimer_Tick);
    
            // Gives the drawing tool a reference back to this control.
            syDrawTool1.Init(this);
        }
    
        /// <summary>
        /// Used for discarded-map notices, which are logged as warnings; the string overload below
        /// logs at debug level. Both pass the text to SyMapStatusMessage listeners when any are
        /// attached.
        /// </summary>
        private void OnSyMapStatusMessage(StringBuilder sb)
        {
            Log.WriteWarning(_ls, sb.ToString());
            if (this.SyMapStatusMessage != null)
            {
                this.SyMapStatusMessage(this, sb.ToString());
            }
        }
    
        /// <summary>
        /// Progress notices such as "Initializing", "Loading" and the per-engine load results come
        /// through here.
        /// </summary>
        private void OnSyMapStatusMessage(string sb)
        {
            Log.WriteDebug(_ls, sb);
            if (this.SyMapStatusMessage != null)
            {
                this.SyMapStatusMessage(this, sb);
            }
        }
    
        //Gets the map control based on enum type
        private bool CreateAndAddMap(MapConfig mapOptions)
        {
            IMaps mapCpnt;
            try
            {
                // A config that is already registered counts as success without creating a second
                // engine, so InitMaps still adds it to the selector.
                if (_allMapCpnts.ContainsKey(mapOptions))
                    return true;
    
                this.OnSyMapStatusMessage("Initializing " + mapOptions.Type.ToString() + "..");
                mapCpnt = null;
    
                switch (mapOptions.Type)
                {
                    case SyMapType.MapPointMaps:
                        // MapPoint is created only when SyMapHelper reports it installed;
                        // otherwise an error is logged and the config counts as failed.
                        if (!SyMapHelper.IsMapPointInstalled())
                        {
                            Log.WriteError(_ls, "MapPoint not installed.");
                            return false;
                        }
                        mapCpnt = new MapPointMaps();
                        break;
                    case SyMapType.GoogleMaps:
                        mapCpnt = new GoogleMaps();
                        break;
                    case SyMapType.GoogleEarth:
                        mapCpnt = new GoogleEarth();
                        break;
                    case SyMapType.BingMaps:
                        mapCpnt = new BingMaps();
                        break;
                    case SyMapType.EsriMaps:
                        mapCpnt = new ArcGISMaps();
                        break;
                    case SyMapType.CustomMaps:
                        mapCpnt = new CustomMaps();
	                    break;
                }
    
                // A SyMapType without a case above leaves mapCpnt null, and the config is
                // rejected.
                if (mapCpnt == null)
                {
                    return false;
                }
    
                // Config and parent are set before Init runs, so they are already in place during
                // initialization.
                mapCpnt.MapConfig = mapOptions;
                mapCpnt.ParentMapControl = this;
    
                // Each engine's events are routed to the forwarders, which re-raise them on this
                // control with the engine as sender.
                mapCpnt.AfterViewChange += new EventHandler(mapCpnt_OnAfterViewChange);
                mapCpnt.MapIdle += new EventHandler(MapCpnt_MapIdle);
                mapCpnt.TilesLoaded += new EventHandler(MapCpnt_TilesLoaded);
                mapCpnt.SelectionChange += new SelectionChangeHandler(mapCpnt_OnSelectionChange);
                mapCpnt.BeforeDblClick += new BeforeDblClickHandler(mapCpnt_OnBeforeDblClick);
    
                mapCpnt.SyMapDoubleClick += new SyMapMouseDoubleClickHandler(mapCpnt_SyMapDoubleClick);
                mapCpnt.SyMapMouseDown += new SyMapMouseDownHandler(mapCpnt_SyMapMouseDown);
                mapCpnt.SyMapMouseMove += new SyMapMouseMoveHandler(mapCpnt_SyMapMouseMove);
    
                // Registration and adding to Panel2 come before Init. An exception from Init
                // therefore leaves the engine in the dictionary and the panel while the method
                // returns false; LoadComplete later drops it from the dictionary unless its
                // LoadProgress is LoadSuccessful.
                _allMapCpnts.Add(mapOptions, mapCpnt);
                splitContainerMain.Panel2.Controls.Add((Control)mapCpnt);
                //Initialize the map component
                mapCpnt.Init();
                // Engines share Panel2, each filling it; the current one is brought to the front
                // by LoadComplete and by selector changes.
                mapCpnt.Dock = DockStyle.Fill;
                // If several configs are marked default, the last one created becomes current; if
                // none is, LoadComplete picks the first engine that remains.
                if (mapOptions.IsDefault)
                {
                    _currentMapCpnt = mapCpnt;
                }
    
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
            return false;
        }
    
        /// <summary>
        /// Stops itself first, so the 5 ms timer fires once. An exception from any engine's LoadMap
        /// ends up here as an error box, and the poll timer is then not started, so SyMapLoaded is
        /// not raised.
        /// </summary>
        private async void m_timer_Tick(object sender, EventArgs e)
        {
            try
            {
                _timer.Stop();
                await this.LoadMaps();
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error Occured:  " + ex.Message);
            }
        }
    
        /// <summary>
        /// Returns while any engine is still LoadInProgress. The return inside try still runs
        /// finally, but both flags are false then, so nothing is raised until a tick finds every
        /// engine settled.
        /// </summary>
        private void m_waitForMapsToLoadTimer_Tick(object sender, EventArgs e)
        {
            bool error = false;
            bool loadSuccessful = false;
            try
            {
                foreach (IMaps mapCpnt in _allMapCpnts.Values)
                {
                    if (mapCpnt.LoadProgress == LoadProgressType.LoadInProgress)
                    {
                        return;
                    }
                }
                loadSuccessful = true;
                // The timer is stopped before LoadComplete, so an exception from LoadComplete
                // still leaves polling stopped.
                _waitForMapsToLoadTimer.Stop();
                this.LoadComplete();
            }
            catch (Exception ex)
            {
                error = true;
                Log.WriteException(_ls, ex);
            }
            finally
            {
                // Success or an exception both mark the control loaded, raise SyMapLoaded with a
                // null sender and start the after-load timer.
                if (error || loadSuccessful)
                {
                    _loaded = true;
                    if (SyMapLoaded != null)
                        SyMapLoaded(null, new EventArgs());
                    _afterLoadedTimer.Start();
                }
            }
        }
    
        private void m_afterLoadedTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping first makes the after-load nudge a one-shot.
                _afterLoadedTimer.Stop();
                //Resize control so that it renders again.
                //This is necessary because maps control sometimes don't render until an event like
                //resize or zoomIn happens. (only happens on load then).
                this.SlightResize();
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
        /// <summary>
        /// WPF map selector hosted in comboBoxMapType; its SelectedChanged event sets the current
        /// engine.
        /// </summary>
        ComboBoxMaps comboBoxMaps1;
    
        /// <summary>
        /// Remove any map engines that did not load successfully.
        /// </summary>
        private void LoadComplete()
        {
            // Engines in any state other than LoadSuccessful are collected here and removed after
            // the loop, since the dictionary cannot be changed while it is enumerated.
            List<IMaps> removeMaps = new List<IMaps>();
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (mapCpnt.LoadProgress == LoadProgressType.LoadSuccessful) {
                    this.OnSyMapStatusMessage(mapCpnt.MapType + " load successful.");
                }
                else {
                    removeMaps.Add(mapCpnt);
                    this.OnSyMapStatusMessage(mapCpnt.MapType + " load failed.");
                }
            }
    
            if (removeMaps.Count > 0)
            {
                string msg = "Could not load ";
                foreach (IMaps mapCpnt in removeMaps)
                {
                    // Failed engines leave both the dictionary and the selector, so later fan-out
                    // calls skip them.
                    _allMapCpnts.Remove(mapCpnt.MapConfig);
                    comboBoxMaps1.RemoveMap(mapCpnt.MapConfig);
                    msg += String.Format("{0}({1}), ", mapCpnt.MapType, mapCpnt.MapConfig.Name);
                }
                // The trailing ", " is cut at the last comma: "Could not load BingMaps(Road),
                // GoogleMaps(Sat), " becomes "Could not load BingMaps(Road), GoogleMaps(Sat)".
                msg = msg.Remove(msg.LastIndexOf(','));
                SyMessageBoxNew.ShowError(msg);
            }
    
            // If the current engine failed and no engine is left, current is cleared so that the
            // else branch reports an empty map list.
            if (_currentMapCpnt != null && removeMaps.Contains(_currentMapCpnt) && !_allMapCpnts.Values.Any())
                _currentMapCpnt = null;
            if (_currentMapCpnt != null)
            {
                // The current engine failed but others loaded, so the first engine the dictionary
                // enumerates takes its place.
                if (removeMaps.Contains(_currentMapCpnt))
                {
                    //Current map failed loading, use the first map
                    foreach (IMaps mapCpnt in _allMapCpnts.Values)
                    {
                        _currentMapCpnt = mapCpnt;
                        break;
                    }
                }
                // Setting the selector keeps it in step with the engine brought to the front.
                comboBoxMaps1.SelectedMap = _currentMapCpnt.MapConfig;
                _currentMapCpnt.BringToFront();
    
            }
            else {
                // No default was set, so the first engine the dictionary enumerates becomes
                // current.
                foreach (IMaps mapCpnt in _allMapCpnts.Values)
                {
                    _currentMapCpnt = mapCpnt;
                    break;
                }

                // Reached when every engine failed or none was created; an error box asks for map
                // types to be configured and nothing is selected.
                if (_currentMapCpnt == null)
                {
                    SyMessageBoxNew.ShowError("Map List is empty - Please Configure Map Types");
                    return;
                }
    
                comboBoxMaps1.SelectedMap = _currentMapCpnt.MapConfig;
                _currentMapCpnt.BringToFront();
            }
        }
    
        /// <summary>
        /// Awaits each engine's LoadMap in turn, so one engine finishes its call before the next
        /// begins, and then starts the poll. With no engines the poll still starts, and
        /// LoadComplete reports the empty list.
        /// </summary>
        private async Task LoadMaps()
        {
            if (_allMapCpnts.Count < 1)
            {
                _waitForMapsToLoadTimer.Start();
                return;
            }
    
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                this.OnSyMapStatusMessage("Loading " + mapCpnt.MapType.ToString() + "..");
                await mapCpnt.LoadMap();
            }
            _waitForMapsToLoadTimer.Start();
        }
    
        /// <summary>
        /// Calls ResetMap on every registered engine; removeAddress_Click uses it when no tracked
        /// object remains.
        /// </summary>
        public void ResetMaps()
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                mapCpnt.ResetMap();
            }
        }
    
        /// <summary>
        /// Tears down engines, the drawing tool and the selector. _loaded is cleared first so that
        /// GoToOutline stops acting; an exception is logged by its message only and skips the
        /// remaining teardown steps.
        /// </summary>
        public void DeinitMaps()
        {
            try
            {
                _loaded = false;
    
                foreach (IMaps mapCpnt in _allMapCpnts.Values)
                {
                    mapCpnt.DeinitializeMap();
                }
    
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                comboBoxMaps1.SelectedChanged -= new System.Windows.Controls.SelectionChangedEventHandler(comboBoxMaps1_SelectedChanged);
    
                syDrawTool1.DeInit();
                comboBoxMaps1.DeInit();
    
                // The host is removed from the layout, its WPF child is detached and the host is
                // disposed; the IsDisposed check makes a second call skip this step.
                if (this.comboBoxMapType != null && !this.comboBoxMapType.IsDisposed)
                {
                    this.tableLayoutPanel1.Controls.Remove(this.comboBoxMapType);
                    this.comboBoxMapType.Child = null;
                    this.comboBoxMapType.Dispose();
                }
            }
            catch (Exception ex)
            {
                Log.WriteError(_ls, ex.Message);
            }
        }
    
        /// <summary>
        /// The indexer throws KeyNotFoundException when the selected config has no engine, for
        /// example one LoadComplete removed; that is caught and logged, and _currentMapCpnt keeps
        /// its old value.
        /// </summary>
        private void comboBoxMaps1_SelectedChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                MapConfig selMap = comboBoxMaps1.SelectedMap;
                _currentMapCpnt = _allMapCpnts[selMap];
                _currentMapCpnt.BringToFront();
    
                // The StreetView link in column 2 is present only while a Google engine is
                // current; both branches set the column width to 150.
                if (selMap.Type == SyMapType.GoogleMaps)
                {
                    tableLayoutPanel1.ColumnStyles[2].Width = 150;
                    if (!tableLayoutPanel1.Controls.Contains(linkLabel1))
                    {
                        tableLayoutPanel1.Controls.Add(linkLabel1, 2, 0);
                    }
                }
                else
                {
                    tableLayoutPanel1.ColumnStyles[2].Width = 150;
                    if (tableLayoutPanel1.Controls.Contains(linkLabel1))
                    {
                        tableLayoutPanel1.Controls.Remove(linkLabel1);
                    }
                }
    
                // MapEngineChanged fires after the new engine is in front and the link has been
                // updated.
                if (this.MapEngineChanged != null)
                {
                    MapEngineChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
    
        /// <summary>
        /// This forwarder and the ones below pass the engine's sender and args through unchanged;
        /// the event is skipped when no handler is attached.
        /// </summary>
        private void mapCpnt_OnAfterViewChange(object sender, EventArgs e)
        {
            if (this.AfterViewChange != null)
            {
                this.AfterViewChange(sender, e);
            }
        }
    
        private void MapCpnt_TilesLoaded(object sender, EventArgs e)
        {
            if (this.TilesLoaded != null)
            {
                this.TilesLoaded(sender, e);
            }
            // Tile and idle events are also traced to LsEvents after subscribers have run.
            LsEvents.WriteDebug("Tiles loaded");
        }
    
        private void MapCpnt_MapIdle(object sender, EventArgs e)
        {
            if (this.MapIdle != null)
            {
                this.MapIdle(sender, e);
            }
            LsEvents.WriteDebug("Map idle");
        }
    
        private void mapCpnt_OnSelectionChange(object sender, SelectionChangeEventArgs e)
        {
            if (this.SelectionChange != null)
            {
                this.SelectionChange(sender, e);
            }
        }
    
        private void mapCpnt_OnBeforeDblClick(object sender, BeforeDblClickEventArgs e)
        {
            if (this.BeforeDblClick != null)
            {
                this.BeforeDblClick(sender, e);
            }
        }
    
        private void mapCpnt_SyMapDoubleClick(object sender, SyMapMouseEventArgs e)
        {
            if (this.SyMapDoubleClick != null)
            {
                this.SyMapDoubleClick(sender, e);
            }
        }
    
        private void mapCpnt_SyMapMouseDown(object sender, SyMapMouseEventArgs e)
        {
            if (this.SyMapMouseDown != null)
            {
                this.SyMapMouseDown(sender, e);
            }
        }
    
        private void mapCpnt_SyMapMouseMove(object sender, SyMapMouseEventArgs e)
        {
            if (this.SyMapMouseMove != null)
            {
                this.SyMapMouseMove(sender, e);
            }
        }
    
        #region map controls
        /// <summary>
        /// FocusMap, GetVisibleArea, GoToLatLngAlt, GoToLatLng and GetZoomLevel act on the current
        /// engine only and throw while none is set.
        /// </summary>
        public void FocusMap()
        {
            _currentMapCpnt.FocusMap();
        }
    
        /// <summary>
        /// With no current engine, every point counts as inside the region.
        /// </summary>
        public bool CheckWithinRegion(double lat, double lon)
        {
            if (_currentMapCpnt == null)
                return true;
    
            return _currentMapCpnt.CheckWithinRegion(lat, lon);
        }
    
        public MapFrame GetVisibleArea()
        {
            return _currentMapCpnt.GetVisibleArea();
        }
    
        /// <summary>
        /// Moves every engine, not just the current one, so that switching engines keeps the view;
        /// ignored until loading has finished.
        /// </summary>
        public void GoToOutline(MapFrame outline)
        {
            if (!_loaded)
                return;
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                mapCpnt.GoToOutline(outline);
            }
        }
    
        // Weird max width/height values.
        public void GoToOutlineForTracks(MapFrame sumArea)
        {
            // Only the current engine moves, and only when the frame's Height is below 177 and its
            // Width below 357, e.g. an area 10 high and 20 wide is applied while one 200 high is
            // ignored.
            if (_currentMapCpnt != null && _loaded && sumArea.Height < 177 && sumArea.Width < 357)
                _currentMapCpnt.GoToOutline(sumArea);
        }
    
        public void GoToLatLngAlt(double lat, double lng, double alt)
        {
            _currentMapCpnt.GoToLatLngAlt(lat, lng, alt);
        }
    
        public void GoToLatLng(double lat, double lng)
        {
            _currentMapCpnt.GoToLatLng(lat, lng);
        }
        /// <summary>
        /// Returns 1 when no engine is current, otherwise the engine's value; ZoomOut does the same
        /// with null-conditional operators.
        /// </summary>
        public double ZoomIn()
        {
            if (_currentMapCpnt != null)
            {
                return _currentMapCpnt.ZoomIn();
            }
            return 1;
        }
        public double ZoomOut()
        {
            return _currentMapCpnt?.ZoomOut() ?? 1;
        }
        public double GetZoomLevel()
        {
            return _currentMapCpnt.GetZoomLevel();
        }
    
        /// <summary>
        /// Circle_Add.
        /// </summary>
        /// <param name="cOptions">Circle options</param>
        /// <returns></returns>
        public SyCircle Circle_Add(SyCircleOptions cOptions)
        {
            // An engine that throws is logged and left out of the dictionary, so a circle can
            // cover fewer engines than are registered; the wrapper is tracked even if every engine
            // failed.
            Dictionary<MapConfig, object> _allCircle = new Dictionary<MapConfig, object>();
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    _allCircle.Add(mapCpnt.MapConfig, mapCpnt.GeoCircle_Add(cOptions));
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
            SyCircle sCircle = new SyCircle(_allCircle, cOptions);
            _allMapObjs.Add(sCircle);
            return sCircle;
        }
        /// <summary>
        /// Circle_Update.
        /// </summary>
        /// <param name="sCircle">Circle</param>
        public void Circle_Update(SyCircle sCircle)
        {
            // Sends sCircle.Options to each engine that holds the circle; one engine's exception
            // is logged and the remaining engines still update.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    if (sCircle.CircleObj.ContainsKey(mapCpnt.MapConfig))
                        mapCpnt.GeoCircle_Update(sCircle.CircleObj[mapCpnt.MapConfig], sCircle.Options);
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
        }
    
        /// <summary>
        /// Circle_Delete.
        /// </summary>
        /// <param name="sCircle">Circle</param>
        public void Circle_Delete(SyCircle sCircle)
        {
            // Deletes on engines that have a non-null native circle, then stops tracking the
            // wrapper; an engine exception propagates before the Remove, so the wrapper stays in
            // _allMapObjs.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (sCircle.CircleObj.ContainsKey(mapCpnt.MapConfig))
                {
                    object circle = sCircle.CircleObj[mapCpnt.MapConfig];
                    if (circle != null)
                    {
                        mapCpnt.GeoCircle_Delete(circle);
                    }
                }
            }
            _allMapObjs.Remove(sCircle);
        }
        #endregion
    
        /// <summary>
        /// GeoCircle_Add. ONLY adds to current map. Not all maps.
        /// </summary>
        /// <param name="cOptions">Circle parameters</param>
        /// <returns></returns>
        public SyCircle GeoCircle_Add(SyCircleOptions cOptions)
        {
            // Drawing starts on the current engine alone, so the dictionary has one entry under
            // the current config; GeoCircle_Finalize later copies the circle to the other engines.
            SyCircle sCircle = new SyCircle(new Dictionary<MapConfig, object>
            { { _currentMapCpnt.MapConfig, _currentMapCpnt.GeoCircle_Add(cOptions) }}, cOptions);
            _allMapObjs.Add(sCircle);
            return sCircle;
        }
        /// <summary>
        /// GeoCircle_UpdateRadius.
        /// </summary>
        /// <param name="sCircle">Circle</param>
        public void GeoCircle_UpdateRadius(SyCircle sCircle)
        {
            // Needs the current engine to be the one the circle was started on; after an engine
            // switch the lookup throws KeyNotFoundException.
            _currentMapCpnt.GeoCircle_UpdateRadius(sCircle.CircleObj[_currentMapCpnt.MapConfig], sCircle.Options);
        }
        /// <summary>
        /// GeoCircle_Finalize.
        /// </summary>
        /// <param name="sCircle">Circle</param>
        public void GeoCircle_Finalize(SyCircle sCircle)
        {
            // Ends a drawn circle: engines that already hold it get the final radius, and loaded
            // engines without it get a new circle from the same options, added to CircleObj so
            // that later updates and deletes reach it.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (sCircle.CircleObj.ContainsKey(mapCpnt.MapConfig))
                {
                    mapCpnt.GeoCircle_UpdateRadius(sCircle.CircleObj[mapCpnt.MapConfig], sCircle.Options);
                }
                else if (mapCpnt.LoadProgress == LoadProgressType.LoadSuccessful)
                {
                    sCircle.CircleObj.Add(mapCpnt.MapConfig, mapCpnt.GeoCircle_Add(sCircle.Options));
                }
            }
        }
        /// <summary>
        /// GeoCircle_Delete.
        /// </summary>
        /// <param name="sCircle">Circle</param>
        public void GeoCircle_Delete(SyCircle sCircle)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Engines that never received the circle yield null here and are skipped.
                object circle = sCircle.CircleObj.ContainsKey(mapCpnt.MapConfig) ? sCircle.CircleObj[mapCpnt.MapConfig] : null;
                if (circle != null)
                {
                    mapCpnt.GeoCircle_Delete(circle);
                }
            }
            _allMapObjs.Remove(sCircle);
        }
    
        #region polyline
        /// <summary>
        /// Polyline_Add.
        /// </summary>
        /// <param name="plOptions">Polyline options</param>
        /// <returns></returns>
        public SyPolyline Polyline_Add(SyPolylineOptions plOptions)
        {
            // As with circles, engines that throw are logged and left out, and the wrapper is
            // tracked regardless.
            Dictionary<MapConfig, object> polyline = new Dictionary<MapConfig, object>();
            foreach (IMaps mapcpnt in _allMapCpnts.Values)
            {
                try
                {
                    polyline.Add(mapcpnt.MapConfig, mapcpnt.Polyline_Add(plOptions));
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
            SyPolyline plLine = new SyPolyline(polyline, plOptions);
            _allMapObjs.Add(plLine);
            return plLine;
        }
        /// <summary>
        /// Polyline_UpdateWithAdditionalWayPoint.
        /// </summary>
        /// <param name="syPolyline">Polyline</param>
        /// <param name="wayPoint">Additional WayPoint</param>
        public void Polyline_UpdateWithAdditionalWayPoint(SyPolyline syPolyline, SyLatLng wayPoint)
        {
            // The point is appended to the shared options before any engine is told, so the
            // options hold the full path even if an engine throws; every engine needs an entry,
            // since the indexer throws on a missing key.
            syPolyline.Options.WayPoints.Add(wayPoint);
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                mapCpnt.Polyline_UpdateWithAdditionalWayPoint(syPolyline.PolylineObj[mapCpnt.MapConfig], wayPoint);
            }
        }
        /// <summary>
        /// Polyline_Optimized_UpdateWithAdditionalWayPoint.
        /// </summary>
        /// <param name="syPolyline">Polyline</param>
        /// <param name="wayPoint">Additional WayPoint</param>
        /// <param name="max">Max WayPoints</param>
        public void Polyline_Optimized_UpdateWithAdditionalWayPoint(SyPolyline syPolyline, SyLatLng wayPoint, int max)
        {
            // Drops the oldest points so that the options keep at most max + 1 points: with max 3
            // and 5 stored, RemoveRange(0, 2) leaves 3 and the add makes 4; with 3 stored nothing
            // is removed and the add makes 4.
            if (syPolyline.Options.WayPoints.Count > max)
            {
                syPolyline.Options.WayPoints.RemoveRange(0, syPolyline.Options.WayPoints.Count - max);
                syPolyline.Options.WayPoints.Add(wayPoint);
            }
            else
            {
                syPolyline.Options.WayPoints.Add(wayPoint);
            }
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Engines without this polyline are skipped; each engine receives the new point
                // together with the same max.
                if (syPolyline.PolylineObj.ContainsKey(mapCpnt.MapConfig))
                    mapCpnt.Polyline_Optimized_UpdateWithAdditionalWayPoint(syPolyline.PolylineObj[mapCpnt.MapConfig], wayPoint, max);
            }
        }
        /// <summary>
        /// Polyline_Delete.
        /// </summary>
        /// <param name="syPolyline"></param>
        public void Polyline_Delete(SyPolyline syPolyline)
        {
            // Delete, colour and visibility updates index PolylineObj for every engine, so each
            // registered engine needs a native polyline, or a KeyNotFoundException stops the loop
            // part-way.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                mapCpnt.Polyline_Delete(syPolyline.PolylineObj[mapCpnt.MapConfig]);
            }
            _allMapObjs.Remove(syPolyline);
        }
        /// <summary>
        /// Polyline_UpdateColorOnly.
        /// </summary>
        /// <param name="syPolyline"></param>
        public void Polyline_UpdateColorOnly(SyPolyline syPolyline)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Only LineForeColor is sent; other option changes do not reach the engines
                // through this call.
                mapCpnt.Polyline_UpdateColorOnly(syPolyline.PolylineObj[mapCpnt.MapConfig], syPolyline.Options.LineForeColor);
            }
        }
        /// <summary>
        /// Polyline_UpdateVisibility.
        /// </summary>
        /// <param name="syPolyline"></param>
        public void Polyline_UpdateVisibility(SyPolyline syPolyline)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Only LineVisible is sent to each engine.
                mapCpnt.Polyline_UpdateVisibility(syPolyline.PolylineObj[mapCpnt.MapConfig], syPolyline.Options.LineVisible);
            }
        }
    
        #region GeoPolylines
        /// <summary>
        /// GeoPolyline_Add only for current map
        /// </summary>
        /// <param name="plOptions"></param>
        /// <returns></returns>
        public SyPolyline GeoPolyline_Add(SyPolylineOptions plOptions)
        {
            // Starts a polyline on the current engine only; GeoPolyline_Finalize copies it to the
            // others.
            SyPolyline plLine = new SyPolyline(new Dictionary<MapConfig, object>
            { { _currentMapCpnt.MapConfig, _currentMapCpnt.Polyline_Add(plOptions) } }, plOptions);
            _allMapObjs.Add(plLine);
            return plLine;
        }
        /// <summary>
        /// GeoPolyline_UpdateAllWayPoints.
        /// </summary>
        /// <param name="syPolyline"></param>
        /// <param name="wayPoints"></param>
        public void GeoPolyline_UpdateAllWayPoints(SyPolyline syPolyline, List<SyLatLng> wayPoints)
        {
            // Replaces the current engine's whole path with wayPoints; a missing entry, for
            // example after an engine switch, is logged rather than thrown.
            try
            {
                _currentMapCpnt.Polyline_UpdateAllWayPoints(syPolyline.PolylineObj[_currentMapCpnt.MapConfig], wayPoints);
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
        /// <summary>
        /// GeoPolyline_UpdateWayPoints. ONLY adds to the current map. NOT all maps.
        /// </summary>
        /// <param name="syPolyline"></param>
        /// <param name="wayPoint"></param>
        public void GeoPolyline_UpdateWayPoints(SyPolyline syPolyline, SyLatLng wayPoint)
        {
            // Appends one point on the current engine with a fixed cap of 1000; Options.WayPoints
            // is not changed here, so Finalize sees only the points that are already in the
            // options.
            _currentMapCpnt.Polyline_Optimized_UpdateWithAdditionalWayPoint(syPolyline.PolylineObj[_currentMapCpnt.MapConfig], wayPoint, 1000);
        }
        public void GeoPolyline_Finalize(SyPolyline syPolyline)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (syPolyline.PolylineObj.ContainsKey(mapCpnt.MapConfig))
                {
                    // Engines that already hold the line get only the last stored point again, and
                    // only with at least two points: one point gives last = 0 and is skipped, five
                    // points re-send WayPoints[4].
                    int last = syPolyline.Options.WayPoints.Count - 1;
                    if (last > 0)
                    {
                        mapCpnt.Polyline_Optimized_UpdateWithAdditionalWayPoint(syPolyline.PolylineObj[mapCpnt.MapConfig], syPolyline.Options.WayPoints[last], 1000);
                    }
                }
                else
                {
                    // Loaded engines without the line get one built from the full options.
                    if (mapCpnt.LoadProgress == LoadProgressType.LoadSuccessful)
                    {
                        syPolyline.PolylineObj.Add(mapCpnt.MapConfig, mapCpnt.Polyline_Add(syPolyline.Options));
                    }
                }
            }
        }
        public void GeoPolyline_Delete(SyPolyline syPolyline)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Engines that are not LoadSuccessful, or that lack the line, are skipped instead
                // of throwing as in Polyline_Delete.
                if (mapCpnt.LoadProgress == LoadProgressType.LoadSuccessful && syPolyline.PolylineObj.ContainsKey(mapCpnt.MapConfig))
                {
                    mapCpnt.Polyline_Delete(syPolyline.PolylineObj[mapCpnt.MapConfig]);
                }
            }
            _allMapObjs.Remove(syPolyline);
        }
        #endregion
    
        #region polygon
        /// <summary>
        /// GeoPolygon_Add.
        /// </summary>
        /// <param name="pgOptions"></param>
        /// <returns></returns>
        public SyPolygon GeoPolygon_Add(SyPolygonOptions pgOptions)
        {
            // Starts a polygon on the current engine only; GeoPolygon_Finalize copies it to the
            // other loaded engines.
            SyPolygon pgLine = new SyPolygon(new Dictionary<MapConfig, object>
                { { _currentMapCpnt.MapConfig, _currentMapCpnt.Polygon_Add(pgOptions) } }, pgOptions);
            _allMapObjs.Add(pgLine);
            return pgLine;
        }
        /// <summary>
        /// GeoPolygon_UpdateWayPoints.
        /// </summary>
        /// <param name="syPolygon"></param>
        public void GeoPolygon_UpdateWayPoints(SyPolygon syPolygon)
        {
            // Sends the whole WayPoints list to the current engine on each call, not just the
            // newest point.
            _currentMapCpnt.Polygon_UpdateWayPoints(syPolygon.PolygonObj[_currentMapCpnt.MapConfig], syPolygon.Options.WayPoints);
        }
        public void GeoPolygon_Finalize(SyPolygon syPolygon)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Engines that hold the polygon finalize it with the full point list; loaded
                // engines without it get one added from the options.
                if (syPolygon.PolygonObj.ContainsKey(mapCpnt.MapConfig))
                {
                    mapCpnt.Polygon_Finalize(syPolygon.PolygonObj[mapCpnt.MapConfig], syPolygon.Options.WayPoints);
                }
                else
                {
                    if (mapCpnt.LoadProgress == LoadProgressType.LoadSuccessful)
                    {
                        syPolygon.PolygonObj.Add(mapCpnt.MapConfig, mapCpnt.Polygon_Add(syPolygon.Options));
                    }
                }
            }
        }
        /// <summary>
        /// GeoPolygon_Delete.
        /// </summary>
        /// <param name="syPolygon"></param>
        public void GeoPolygon_Delete(SyPolygon syPolygon)
        {
            // A null polygon is ignored, and engines without the polygon are skipped.
            if (syPolygon == null)
                return;
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (syPolygon.PolygonObj.ContainsKey(mapCpnt.MapConfig))
                {
                    mapCpnt.Polygon_Delete(syPolygon.PolygonObj[mapCpnt.MapConfig]);
                }
            }
            _allMapObjs.Remove(syPolygon);
        }
        #endregion
    
        #region SyPolygon
        /// <summary>
        /// Polygon_Add.
        /// </summary>
        /// <param name="pgOptions"></param>
        /// <returns></returns>
        public SyPolygon Polygon_Add(SyPolygonOptions pgOptions)
        {
            // No per-engine try here: an exception from any engine ends the method, so no wrapper
            // is created or tracked.
            Dictionary<MapConfig, object> polygon = new Dictionary<MapConfig, object>();
            foreach (IMaps mapcpnt in _allMapCpnts.Values)
            {
                polygon.Add(mapcpnt.MapConfig, mapcpnt.Polygon_Add(pgOptions));
            }
            SyPolygon pgLine = new SyPolygon(polygon, pgOptions);
            _allMapObjs.Add(pgLine);
            return pgLine;
        }
        /// <summary>
        /// Polygon_Delete.
        /// </summary>
        /// <param name="syPolygon"></param>
        public void Polygon_Delete(SyPolygon syPolygon)
        {
            // Needs a native polygon for every registered engine; a missing key throws.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                mapCpnt.Polygon_Delete(syPolygon.PolygonObj[mapCpnt.MapConfig]);
            }
            _allMapObjs.Remove(syPolygon);
        }
        /// <summary>
        /// Polylgon_UpdateColorOnly.
        /// </summary>
        /// <param name="syPolygon"></param>
        public void Polylgon_UpdateColorOnly(SyPolygon syPolygon)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Passes the whole options object, whereas polylines receive only their colour.
                mapCpnt.Polygon_UpdateColorOnly(syPolygon.PolygonObj[mapCpnt.MapConfig],syPolygon.Options);
            }
        }
    
        #endregion SyPolygon
        #endregion
    
        #region arrows
        /// <summary>
        /// Arrow_Add.
        /// </summary>
        /// <param name="aOptions">Arrow options</param>
        /// <returns></returns>
        public SyArrow Arrow_Add(SyArrowOptions aOptions)
        {
            // Icons for the key and colour index are produced for the configured map types before
            // any engine adds the arrow; with no per-engine try, one exception ends the call
            // without a tracked wrapper.
            SyMapIcons.ProduceIcons(this, aOptions.ImageKey, aOptions.ColorIndex, _syMapParams.MapTypes);
            Dictionary<MapConfig, object> _allPushpins = new Dictionary<MapConfig, object>();
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                _allPushpins.Add(mapCpnt.MapConfig, mapCpnt.Arrow_Add(aOptions));
            }
            SyArrow sArrow = new SyArrow(_allPushpins, aOptions);
            _allMapObjs.Add(sArrow);
            return sArrow;
        }
        /// <summary>
        /// Arrow_Delete.
        /// </summary>
        /// <param name="syArrow">Arrow</param>
        public void Arrow_Delete(SyArrow syArrow)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                // Needs a native arrow for every registered engine.
                mapCpnt.Arrow_Delete(syArrow.ArrowObj[mapCpnt.MapConfig]);
            }
            _allMapObjs.Remove(syArrow);
        }
        #endregion
    
        #region pushpins
        /// <summary>
        /// Pushpin_Add.
        /// </summary>
        /// <param name="pOptions">Pushpin options</param>
        /// <returns></returns>
        public SyPushpin Pushpin_Add(SyPushpinOptions pOptions)
        {
            // Icons are produced as for arrows; an engine that throws is logged and left out of
            // the wrapper, as with circles.
            SyMapIcons.ProduceIcons(this, pOptions.ImageKey, pOptions.ColorIndex, _syMapParams.MapTypes);
            Dictionary<MapConfig, object> _allPushpins = new Dictionary<MapConfig, object>();
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    _allPushpins.Add(mapCpnt.MapConfig, mapCpnt.Pushpin_Add(pOptions));
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
            SyPushpin sPushpin = new SyPushpin(_allPushpins, pOptions);
            _allMapObjs.Add(sPushpin);
            return sPushpin;
        }
        /// <summary>
        /// Pushpin_UpdateAllOptions.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public void Pushpin_UpdateAllOptions(SyPushpin pushpin)
        {
            // Icons for the current key and colour are produced first; then each engine with a
            // non-null marker receives the full options through Pushpin_Move.
            SyMapIcons.ProduceIcons(this, pushpin.Options.ImageKey, pushpin.Options.ColorIndex, _syMapParams.MapTypes);
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                {
                    object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                    if (marker != null)
                    {
                        mapCpnt.Pushpin_Move(marker, pushpin.Options);
                    }
                }
            }
        }
        /// <summary>
        /// Pushpin_UpdateNoteOnly.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public void Pushpin_UpdateNoteOnly(SyPushpin pushpin)
        {
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                    {
                        object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                        if (marker != null)
                        {
                            // MapPoint, Esri and custom engines get the plain Note; every other
                            // type, such as Google or Bing, gets NoteHtml.
                            if (mapCpnt.MapType == SyMapType.MapPointMaps || mapCpnt.MapType == SyMapType.EsriMaps || mapCpnt.MapType == SyMapType.CustomMaps)
                            {
                                mapCpnt.Pushpin_UpdateNote(marker, pushpin.Options.Note);
                            }
                            else
                            {
                                mapCpnt.Pushpin_UpdateNote(marker, pushpin.Options.NoteHtml);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
        }
        /// <summary>
        /// Pushpin_UpdateImageOnly.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public void Pushpin_UpdateImageOnly(SyPushpin pushpin)
        {
            // Icons are produced again for the pin's key and colour before each engine updates the
            // image; failures are logged per engine.
            SyMapIcons.ProduceIcons(this, pushpin.Options.ImageKey, pushpin.Options.ColorIndex, _syMapParams.MapTypes);
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                    {
                        object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                        if (marker != null)
                        {
                            mapCpnt.Pushpin_UpdateImage(marker, pushpin.Options);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                }
            }
        }
        /// <summary>
        /// Pushpin_UpdateBalloonStateOnly.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public void Pushpin_UpdateBalloonStateOnly(SyPushpin pushpin)
        {
            // Only BalloonState is sent; with no try here, an engine exception propagates to the
            // caller.
            foreach (IMaps mapCpnt in _allMapCpnts.Values)
            {
                if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                {
                    object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                    if (marker != null)
                    {
                        mapCpnt.Pushpin_UpdateBalloonState(marker, pushpin.Options.BalloonState);
                    }
                }
            }
        }
    
        #region GeoPushpins
        /// <summary>
        /// Pushpin_HasObj. ONLY checks on the current map. NOT all maps.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        /// <param name="markerObj">Locate in Pushpin</param>
        /// <returns></returns>
        public bool Pushpin_HasObj(SyPushpin pushpin, object markerObj)
        {
            // Answers for the current engine only: false when the pin has no marker there,
            // otherwise the engine decides whether markerObj belongs to it.
            if (!pushpin.PushpinObjs.ContainsKey(_currentMapCpnt.MapConfig))
                return false;
            object marker = pushpin.PushpinObjs[_currentMapCpnt.MapConfig];
            if (marker != null)
                return _currentMapCpnt.Pushpin_HasObj(marker, markerObj);
            return false;
        }
        /// <summary>
        /// Pushpin_Delete.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public bool Pushpin_Delete(SyPushpin pushpin)
        {
            // Null counts as success; DoLocateAddress and removeAddress_Click pass
            // _pushpinAddress, which is null before a search. Success needs every engine delete to
            // return true without throwing; otherwise the wrapper stays tracked and GetOutline
            // still includes it.
            if (pushpin == null)
                return true;
            bool success = true;
            foreach (var mapCpnt in _allMapCpnts.Values)
            {
                try
                {
                    if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                    {
                        object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                        if (marker != null)
                        {
                            if (!mapCpnt.Pushpin_Delete(marker))
                                success = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                    success = false;
                }
            }
            if (success)
                _allMapObjs.Remove(pushpin);
            return success;
        }
        /// <summary>
        /// Pushpin_UpdateVisibility.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        public bool Pushpin_UpdateVisibility(SyPushpin pushpin)
        {
            if (pushpin == null)
                return true;
            bool success = true;
            // ElementAt enumerates Values from the start on each pass, and the loop visits the
            // same engines as a foreach. Every engine is tried, and the result is false if any
            // returns false or throws.
            for(int i = 0; i < _allMapCpnts.Values.Count; i++)
            {
                try
                {
                    IMaps mapCpnt = _allMapCpnts.Values.ElementAt(i);
                    if (pushpin.PushpinObjs.ContainsKey(mapCpnt.MapConfig))
                    {
                        object marker = pushpin.PushpinObjs[mapCpnt.MapConfig];
                        if (marker != null)
                        {
                            if (!mapCpnt.Pushpin_UpdateVisibility(marker, pushpin.Options))
                                success = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(_ls, ex);
                    success = false;
                }
            }
            return success;
        }
        /// <summary>
        /// Pushpin_GetScreenPostion.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        /// <returns></returns>
        public SyPoint Pushpin_GetScreenPostion(SyPushpin pushpin)
        {
            // Returns a default SyPoint when the pin is null, has no marker on the current engine,
            // or the engine throws.
            if (pushpin == null)
                return new SyPoint();
            try
            {
                if (pushpin.PushpinObjs.ContainsKey(_currentMapCpnt.MapConfig))
                {
                    object marker = pushpin.PushpinObjs[_currentMapCpnt.MapConfig];
                    if (marker != null)
                    {
                        return _currentMapCpnt.Pushpin_GetScreenPosition(marker);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
            return new SyPoint();
        }
        /// <summary>
        /// Pushpin_DrawDottedLine. ONLY does it for the current map. NOT for all maps.
        /// </summary>
        /// <param name="pushpin">Pushpin</param>
        /// <param name="lcolor">Line Color</param>
        public void Pushpin_DrawDottedLine(SyPushpin pushpin, Color lcolor)
        {
            // Only the current engine draws the line; a missing marker does nothing and exceptions
            // are logged.
            if (pushpin == null)
                return;
            try
            {
                if (pushpin.PushpinObjs.ContainsKey(_currentMapCpnt.MapConfig))
                {
                    object marker = pushpin.PushpinObjs[_currentMapCpnt.MapConfig];
                    if (marker != null)
                    {
                        _currentMapCpnt.Pushpin_DrawDottedLine(marker, pushpin.Options, lcolor);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
        /// <summary>
        /// Pushpin_DeleteDottedLine. ONLY does it for the current map. NOT for all maps.
        /// </summary>
        /// <param name="pushpin"></param>
        public void Pushpin_DeleteDottedLine(SyPushpin pushpin)
        {
            // Removes the line from the current engine only, with the same null, missing-marker
            // and exception handling.
            if (pushpin == null)
                return;
            try
            {
                if (pushpin.PushpinObjs.ContainsKey(_currentMapCpnt.MapConfig))
                {
                    object marker = pushpin.PushpinObjs[_currentMapCpnt.MapConfig];
                    if (marker != null)
                    {
                        _currentMapCpnt.Pushpin_DeleteDottedLine(marker);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
        #endregion
        #endregion
    
        /// <summary>
        /// Get image of current map type.
        /// </summary>
        /// <param name="mapType">Map type</param>
        /// <returns></returns>
        public Bitmap GetImageShot(SyMapType mapType, bool ignoreMapType, ImageShotKind imageShotKind)
        {
            // Unless ignoreMapType is set, a current engine of another type is swapped for one of
            // mapType. The loop has no break, so with two engines of that type the later one
            // enumerated wins; with none, the shot comes from the unchanged current engine.
            if (!ignoreMapType)
            {
                if (_currentMapCpnt != null && _currentMapCpnt.MapType != mapType)
                {
                    if (_allMapCpnts.Count > 0)
                    {
                        foreach (IMaps mapCpnt in _allMapCpnts.Values)
                        {
                            if (mapCpnt.MapType == mapType)
                            {
                                _currentMapCpnt = mapCpnt;
                                comboBoxMaps1.SelectedMap = mapCpnt.MapConfig;
                            }
                        }
                    }
                }
            }
            // Null only when no engine is current.
            if (_currentMapCpnt != null)
            {
                return _currentMapCpnt.GetImageShot(imageShotKind);
            }
            return null;
        }
        /// <summary>
        /// Save a map as .ptm file. Available ONLY for MapPoint Maps when MapPoint is installed.
        /// </summary>
        /// <param name="filepath"></param>
        public void SaveAsPtm(string filepath)
        {
            // Switches to a MapPoint engine the same way GetImageShot does; the error box appears
            // when no MapPoint engine is registered or no engine is current.
            if (_currentMapCpnt != null && _currentMapCpnt.MapType != SyMapType.MapPointMaps)
            {
                if (_allMapCpnts.Count > 0)
                {
                    foreach (IMaps mapCpnt in _allMapCpnts.Values)
                    {
                        if (mapCpnt.MapType == SyMapType.MapPointMaps)
                        {
                            _currentMapCpnt = mapCpnt;
                            comboBoxMaps1.SelectedMap = mapCpnt.MapConfig;
                        }
                    }
                }
            }
            if (_currentMapCpnt != null && _currentMapCpnt.MapType == SyMapType.MapPointMaps)
            {
                (_currentMapCpnt as MapPointMaps).SaveAsPtm(filepath);
            }
            else
            {
                SyMessageBoxNew.ShowError("Cannot save as .ptm without loading MapPoint.");
            }
        }
    
        /// <summary>
        /// Checks whether all listed maps are loaded. Also checks not extra maps are loaded.
        /// </summary>
        /// <param name="lstMaps">List of maps</param>
        /// <returns></returns>
        public bool AreMapsLoaded(List<SyMapType> lstMaps)
        {
            // Compares against the configuration, not the engines that loaded: the count must
            // equal MapsToLoad.Count, disabled and discarded configs included, and each listed
            // type must be in MapTypes. With MapsToLoad holding Bing and Google, [Google, Bing]
            // passes and [Bing] fails.
            if (lstMaps.Count != _syMapParams.MapsToLoad.Count)
                return false;
            foreach (SyMapType mapType in lstMaps)
            {
                if (!_syMapParams.MapTypes.Contains(mapType))
                    return false;
            }
            return true;
        }
    
        #region private methods
    
        /// <summary>
        /// The link's own text is the toggle state; it flips only when the current engine is a
        /// GoogleMaps instance.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (linkLabel1.Text == "StreetView on")
                {
                    GoogleMaps mapCpnt = _currentMapCpnt as GoogleMaps;
                    if (mapCpnt != null)
                    {
                        mapCpnt.ChangeStreetViewVisibility(true);
                        this.linkLabel1.Text = "StreetView off";
                    }
                }
                else if (this.linkLabel1.Text == "StreetView off")
                {
                    GoogleMaps mapCpnt = _currentMapCpnt as GoogleMaps;
                    if (mapCpnt != null)
                    {
                        mapCpnt.ChangeStreetViewVisibility(false);
                        this.linkLabel1.Text = "StreetView on";
                    }
                }
                // Growing by one pixel and refreshing forces a relayout and repaint; each click
                // adds another pixel.
                Height += 1;
                Refresh();
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
            }
        }
    
        /// <summary>
        /// Removes the address pin, then frames the remaining objects or resets every engine when
        /// none remain; a false result from Pushpin_Delete and an exception both end in the same
        /// error box.
        /// </summary>
        private void removeAddress_Click(object sender, EventArgs e)
        {
            bool error = false;
            try
            {
                if (Pushpin_Delete(_pushpinAddress))
                {
                    _pushpinAddress = null;
                    // Pushpin_Delete has already removed the address pin from _allMapObjs, so this
                    // counts the other objects only.
                    if (_allMapObjs.Count > 0)
                    {
                        GoToOutline(GetOutline());
                    }
                    else
                    {
                        ResetMaps();
                    }
                    // The box is filled, focused with the caret at 0 and then emptied, so it ends
                    // focused and blank.
                    txtBoxSearchAddress.Text = _sa.SyAddress.ToString();
                    txtBoxSearchAddress.Focus();
                    txtBoxSearchAddress.Select(0, 0);
                    txtBoxSearchAddress.Text = "";
                }
                else
                {
                    error = true;
                }
            }
            catch (Exception ex)
            {
                error = true;
                Log.WriteException(_ls, ex);
            }
            if (error)
            {
                SyMessageBoxNew.ShowError("Error removing Selected Address");
            }
        }
        /// <summary>
        /// Search for the address.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchAddressButton_Click(object sender, EventArgs e)
        {
            // The toolbar button runs the same lookup as the panel's search button.
            DoLocateAddress();
        }
        /// <summary>
        /// Print the current map.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintMap_Click(object sender, EventArgs e)
        {
            try
            {
                if (_currentMapCpnt != null)
                {
                    // Captures the current engine's control as an image and passes it to the
                    // screen printer along with the configured SMTP settings; nothing happens when
                    // no engine is current.
                    new SyPrinter(new NullHelpLauncher(), _syMapParams.SyMapSmtpParams.GetGlobalSmtpParamsObj()).HandleScreenPrint(CaptureControlHelper.CaptureControl((Control)_currentMapCpnt));
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
                SyMessageBoxNew.ShowError("Error:" + ex.Message);
            }
        }
    
        /// <summary>
        /// Opens the search panel just below the toolbar and puts keyboard focus into it.
        /// </summary>
        private void ShowToolDrop()
        {
            _toolDrop.Focus();
            _toolDrop.Show(toolStrip1, 0, toolStrip1.Height);
            _sa.GetFocus();
        }
    
        private void txtBoxSearchAddress_Click(object sender, EventArgs e)
        {
            ShowToolDrop();
        }
    
        private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
        {
            ShowToolDrop();
        }
    
        /// <summary>
        /// Enter opens the search panel rather than searching directly; Ctrl+A selects the text of
        /// the read-only box.
        /// </summary>
        private void txtBoxSearchAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ShowToolDrop();
            }
            if (e.Control && e.KeyCode == Keys.A)
            {
                txtBoxSearchAddress.SelectAll();
            }
        }
    
        /// <summary>
        /// The dropdown closes before the lookup runs.
        /// </summary>
        private void sa_SearchClicked(object sender, EventArgs e)
        {
            _toolDrop.Hide();
            DoLocateAddress();
        }
    
        /// <summary>
        /// Geocodes the panel's address with the engine type the user chose, replaces the address
        /// pin with one at the top result and frames every tracked object.
        /// </summary>
        private void DoLocateAddress()
        {
            try
            {
                // The chosen geocoder must be a type present in the selector; only Google and
                // custom types get a message, and other missing types return without one.
                if (!comboBoxMaps1.ContainsMapType(_sa.UserSelectedGeoCodeService))
                {
                    if (_sa.UserSelectedGeoCodeService == SyMapType.GoogleMaps)
                    {
                        SyMessageBoxNew.ShowError("Google maps should be enabled inorder to use GoogleMaps Geocoding service.");
                    }
                    else if (_sa.UserSelectedGeoCodeService == SyMapType.CustomMaps)
                    {
                        SyMessageBoxNew.ShowError("OSM/Custom maps should be enabled inorder to use OSM Geocoding service.");
                    }
                    return;
                }
    
                SyGeoAddress gadd = null;
                // The first engine of the chosen type does the lookup; gadd stays null when it
                // returns no result.
                foreach (IMaps mapCpnt in _allMapCpnts.Values)
                {
                    if (mapCpnt.MapType == _sa.UserSelectedGeoCodeService)
                    {
                        gadd = mapCpnt.GetTopLocationFromAddress(_sa.SyAddress);
                        break;
                    }
                }
                // The old pin is removed first; if that fails, no new pin is placed but the text
                // box is still refreshed. A null result leaves the map with no address pin.
                if (Pushpin_Delete(_pushpinAddress))
                {
                    _pushpinAddress = null;
                    if (gadd != null)
                    {
                        SyMapLocateAddressEventArgs e = new SyMapLocateAddressEventArgs(gadd.FormattedAddress, gadd.Latitude, gadd.Longitude);
                        // Raised before the pin is built; StartLocLat and StartLocLng are read
                        // afterwards, so values present on the args after handlers have run become
                        // the start of the directions link.
                        LocateAddressChanged?.Invoke(this, e);
    
                        SyPushpinOptions pOptions = new SyPushpinOptions();
                        pOptions.Lat = gadd.Latitude;
                        pOptions.Lng = gadd.Longitude;
                        pOptions.Title = "Selected Address";
                        pOptions.ImageKey = "location_point_black_1";
                        pOptions.ColorIndex = 10;
                        pOptions.Note = "Address: " + gadd.FormattedAddress + "\n\nLatitude: " + pOptions.Lat.ToString() + "\nLongitude: " + pOptions.Lng.ToString();
                        string tmp = "https://www.google.com/maps/dir/";
                        // Without both start coordinates the link holds only the destination.
                        // InvariantCulture keeps "." as the decimal separator in the link, e.g.
                        // "47.5,8.25", while the note text uses the current culture's ToString.
                        if (e.StartLocLat.HasValue && e.StartLocLng.HasValue)
                        {
                            tmp += String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", e.StartLocLat, e.StartLocLng);
                        }
                        tmp += String.Format(System.Globalization.CultureInfo.InvariantCulture, "/{0},{1}", pOptions.Lat, pOptions.Lng);
                        tmp = "<a href=" + tmp + @" onclick = ""window.open('" + tmp + @"', 'newwindow');return false; ""> Go To Location  </a>";
                        pOptions.NoteHtml = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\"><b>" + pOptions.Title + "</b></font><br/>" +
                                            "<font size=\"0.5\" face=\"Verdana\"><br/>Address: " + gadd.FormattedAddress + "<br/><br/>Latitude: " + pOptions.Lat.ToString() + "<br/>" +
                                            "Longitude: " + pOptions.Lng.ToString() + "<br/><br/>" + tmp + "</font></div>";
                        // A zero-size outline at the found point lets GetOutline include the pin
                        // when it frames the view.
                        pOptions.Outline = new MapFrame();
                        pOptions.Outline.Bm = gadd.Latitude;
                        pOptions.Outline.Tp = gadd.Latitude;
                        pOptions.Outline.Lt = gadd.Longitude;
                        pOptions.Outline.Rt = gadd.Longitude;
                        pOptions.BalloonState = SyBalloonState.geoDisplayBalloon;
    
                        // The pin is added, its balloon state is applied, and then every tracked
                        // object, the new pin included, is framed.
                        _pushpinAddress = Pushpin_Add(pOptions);
                        Pushpin_UpdateBalloonStateOnly(_pushpinAddress);
                        GoToOutline(GetOutline());
                    }
                }
                txtBoxSearchAddress.Focus();
                txtBoxSearchAddress.Select(0, 0);
                // The read-only box then shows the panel's address text.
                txtBoxSearchAddress.Text = _sa.SyAddress.ToString();
            }
            catch (Exception ex)
            {
                Log.WriteException(_ls, ex);
                // Only Google and MapPoint failures get an error box; other types are only logged.
                if (_sa.UserSelectedGeoCodeService == SyMapType.GoogleMaps)
                {
                    SyMessageBoxNew.ShowError("Error locating the address. Please make sure you have access to internet and google maps. Check log for further details.");
                }
                else if (_sa.UserSelectedGeoCodeService == SyMapType.MapPointMaps)
                {
                    SyMessageBoxNew.ShowError("Error locating the address. Please make sure MapPoint is installed. Check log for further details.");
                }
            }
        }
    
        #endregion private methods
    
        /// <summary>
        /// Easiest way to Zoom to a zip code area.
        /// </summary>
        /// <param name="zipCode"></param>
        public void GoToZipCode(string zipCode)
        {
            // Looks the zip code up through SyMapHelper rather than an engine and frames a box
            // 0.02 across each axis around the first hit: lat 10, lng 20 gives (19.99, 20.01,
            // 10.01, 9.99). A null or empty result leaves the view alone.
            SyGeoAddress gadd = SyMapHelper.GetLocationsFromAddress(new SyAddress() {ZipCode = zipCode })?.FirstOrDefault();
          
            if (gadd != null)
            {
                MapFrame outline = new MapFrame(gadd.Longitude - 0.01, gadd.Longitude + 0.01, gadd.Latitude + 0.01, gadd.Latitude - 0.01);
                GoToOutline(outline);
            }
        }
    
        public MapFrame GetOutline()
        {
            // Bounding box of every tracked object that has an outline: the first sets all four
            // edges, and later ones raise Tp and Rt or lower Bm and Lt. Outlines (Tp 5, Bm 2, Lt
            // 1, Rt 3) and (Tp 4, Bm 0, Lt 2, Rt 6) give Tp 5, Bm 0, Lt 1, Rt 6; with no outlines
            // a fresh MapFrame is returned.
            MapFrame outline = new MapFrame();
            bool first = true;
            foreach (SyMapObj item in _allMapObjs)
            {
                if (item.Outline != null)
                {
                    if (first)
                    {
                        outline.Tp = item.Outline.Tp;
                        outline.Bm = item.Outline.Bm;
    
                        outline.Rt = item.Outline.Rt;
                        outline.Lt = item.Outline.Lt;
                        first = false;
                    }
                    else
                    {
                        if (item.Outline.Tp > outline.Tp)
                        {
                            outline.Tp = item.Outline.Tp;
                        }
                        if (item.Outline.Bm < outline.Bm)
                        {
                            outline.Bm = item.Outline.Bm;
                        }
                        if (item.Outline.Rt > outline.Rt)
                        {
                            outline.Rt = item.Outline.Rt;
                        }
                        if (item.Outline.Lt < outline.Lt)
                        {
                            outline.Lt = item.Outline.Lt;
                        }
    
                    }
                }
            }
            // The address pin is merged again with the same rules; Pushpin_Add has also put it in
            // _allMapObjs, so it is usually inside the box already.
            if(_pushpinAddress != null && _pushpinAddress.Outline != null)
            {
                    if (_pushpinAddress.Outline.Tp > outline.Tp)
                    {
                        outline.Tp = _pushpinAddress.Outline.Tp;
                    }
                    if (_pushpinAddress.Outline.Bm < outline.Bm)
                    {
                        outline.Bm = _pushpinAddress.Outline.Bm;
                    }
                    if (_pushpinAddress.Outline.Rt > outline.Rt)
                    {
                        outline.Rt = _pushpinAddress.Outline.Rt;
                    }
                    if (_pushpinAddress.Outline.Lt < outline.Lt)
                    {
                        outline.Lt = _pushpinAddress.Outline.Lt;
                    }
            }
            return outline;
        }
    
        public void SlightResize()
        {
            // Shrinks the control by one pixel each way per call, which triggers resize handling
            // so that engines repaint; each call takes off another pixel.
            this.Size = new System.Drawing.Size(this.Size.Width - 1, this.Size.Height - 1);
        }
    
        public void ClearAll()
        {
        }

        /// <summary>
        /// Show or hide the drawing tool.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDraw_Click(object sender, EventArgs e)
        {
            // The header is 26 px with the toolbar row only and 52 px with the drawing tool row
            // added.
            syDrawTool1.Visible = !syDrawTool1.Visible;
            if (syDrawTool1.Visible)
            {
                splitContainer1.SplitterDistance = 52;
            }
            else
            {
                splitContainer1.SplitterDistance = 26;
            }
        }
    
        internal void ClearDrawItemsControl()
        {
            // Empties and collapses the side panel, so the next toggle adds a fresh control.
            splitContainerMain.Panel1.Controls.Clear();
            splitContainerMain.Panel1Collapsed = true;
        }
    
        internal void ToggleDrawItemsControl(Control drawItemsControl)
        {
            // Each call flips the side panel; a control is added only when the panel opens empty,
            // and later calls reuse the one already there.
            splitContainerMain.Panel1Collapsed = !splitContainerMain.Panel1Collapsed;
            if (!splitContainerMain.Panel1Collapsed && splitContainerMain.Panel1.Controls.Count < 1)
            {
                splitContainerMain.Panel1.Controls.Add(drawItemsControl);
            }
        }
    
        public void HideDrawTool()
        {
            // Hides the button and the tool and returns the header to the 26 px toolbar row.
            btnDraw.Visible = false;
            if (syDrawTool1.Visible)
            {
                syDrawTool1.Visible = false;
                splitContainer1.SplitterDistance = 26;
            }
        }
    
        public void ShowDrawTool()
        {
            // Shows the button and the tool and widens the header to 52 px.
            btnDraw.Visible = true;
            if (!syDrawTool1.Visible)
            {
                syDrawTool1.Visible = true;
                splitContainer1.SplitterDistance = 52;
            }
        }
    
        #endregion internal methods
    
        #region variables
        /// <summary>
        /// One-shot start-up timer created in InitMaps; m_timer_Tick stops it.
        /// </summary>
        Timer _timer;
        #endregion variables
    
        #region properties
        public bool IsMouseMoveSubscribed
        {
            // True while at least one handler is attached to the matching event; the three
            // properties below work the same way.
            get { return this.SyMapMouseMove != null; }
        }
    
        public bool IsMouseDownSubscribed
        {
            get { return this.SyMapMouseDown != null; }
        }
    
        public bool IsSelectionChangeSubscribed
        {
            get { return this.SelectionChange != null; }
        }
    
        public bool IsAfterViewSubscribed
        {
            get { return this.AfterViewChange != null; }
        }
    
        public SyMapConfig SyMapParams
        {
            get { return _syMapParams; }
        }
    
        public SyMapType CurrentMapType
        {
            // Throws NullReferenceException while no engine is current; CurrentMap returns null
            // instead.
            get { return _currentMapCpnt.MapType; }
        }
    
        public IMaps CurrentMap
        {
            get { return _currentMapCpnt; }
        }
    
        public SyDrawTool DrawTool { get { return syDrawTool1; } }

        /// <summary>
        /// Mirrors _loaded, set by the load poll and cleared by DeinitMaps.
        /// </summary>
        public bool Loaded { get { return _loaded; } }
        #endregion properties
    
        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyMapControl));
    
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.syDrawTool1 = new BradaVan.ZenleMex.Draw.SyDrawTool();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.txtBoxSearchAddress = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripDropDownButton1 = new BradaVan.Common.Visual.Images.Components.SyImageToolStripDropDownButton();
            this.btnLocateAddress = new BradaVan.Common.Visual.Images.Components.SyImageToolStripButton();
            this.btnRemoveAddress = new BradaVan.Common.Visual.Images.Components.SyImageToolStripButton();
            this.btnPrintMap = new BradaVan.Common.Visual.Images.Components.SyImageToolStripButton();
            this.btnDraw = new BradaVan.Common.Visual.Images.Components.SyImageToolStripButton();
            this.comboBoxMapType = new System.Windows.Forms.Integration.ElementHost();
            this.comboBoxMaps1 = new BradaVan.ZenleMex.ComboBoxMaps();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.comboBoxMaps2 = new BradaVan.ZenleMex.ComboBoxMaps();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.syDrawTool1);
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1MinSize = 21;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerMain);
            this.splitContainer1.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.SplitterDistance = 52;
            this.splitContainer1.TabIndex = 0;
            // 
            // syDrawTool1
            // 
            this.syDrawTool1.AllSelectedItems = null;
            this.syDrawTool1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.syDrawTool1.Location = new System.Drawing.Point(0, 26);
            this.syDrawTool1.Margin = new System.Windows.Forms.Padding(0);
            this.syDrawTool1.Name = "syDrawTool1";
            this.syDrawTool1.SelectedDrawItem = null;
            this.syDrawTool1.SelectedItem = null;
            this.syDrawTool1.Size = new System.Drawing.Size(800, 26);
            this.syDrawTool1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxMapType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.linkLabel1, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 26);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtBoxSearchAddress,
            this.toolStripDropDownButton1,
            this.btnLocateAddress,
            this.btnRemoveAddress,
            this.btnPrintMap,
            this.btnDraw});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.MaximumSize = new System.Drawing.Size(215, 30);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(209, 26);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // txtBoxSearchAddress
            // 
            this.txtBoxSearchAddress.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtBoxSearchAddress.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtBoxSearchAddress.Name = "txtBoxSearchAddress";
            this.txtBoxSearchAddress.ReadOnly = true;
            this.txtBoxSearchAddress.Size = new System.Drawing.Size(100, 26);
            this.txtBoxSearchAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtBoxSearchAddress_KeyDown);
            this.txtBoxSearchAddress.Click += new System.EventHandler(this.txtBoxSearchAddress_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
            this.toolStripDropDownButton1.ImageName = "sort_down_black";
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(13, 23);
            this.toolStripDropDownButton1.Text = "Drop down to enter address.";
            this.toolStripDropDownButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripDropDownButton1.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpening);
            // 
            // btnLocateAddress
            // 
            this.btnLocateAddress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLocateAddress.ImageName = "location_point";
            this.btnLocateAddress.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnLocateAddress.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLocateAddress.Name = "btnLocateAddress";
            this.btnLocateAddress.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnLocateAddress.Size = new System.Drawing.Size(23, 23);
            this.btnLocateAddress.Text = "Locate address";
            this.btnLocateAddress.Click += new System.EventHandler(this.searchAddressButton_Click);
            // 
            // btnRemoveAddress
            // 
            this.btnRemoveAddress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAddress.ImageName = "delete";
            this.btnRemoveAddress.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRemoveAddress.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAddress.Name = "btnRemoveAddress";
            this.btnRemoveAddress.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnRemoveAddress.Size = new System.Drawing.Size(23, 23);
            this.btnRemoveAddress.Text = "Remove address";
            this.btnRemoveAddress.Click += new System.EventHandler(this.removeAddress_Click);
            // 
            // btnPrintMap
            // 
            this.btnPrintMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrintMap.ImageName = "printer_black";
            this.btnPrintMap.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrintMap.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrintMap.Name = "btnPrintMap";
            this.btnPrintMap.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnPrintMap.Size = new System.Drawing.Size(23, 23);
            this.btnPrintMap.Text = "Print map";
            this.btnPrintMap.Click += new System.EventHandler(this.btnPrintMap_Click);
            // 
            // btnDraw
            // 
            this.btnDraw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDraw.ImageName = "pen_black";
            this.btnDraw.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDraw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.btnDraw.Size = new System.Drawing.Size(23, 23);
            this.btnDraw.Text = "Drawing tool";
            this.btnDraw.Click += new System.EventHandler(this.btnDraw_Click);
            // 
            // comboBoxMapType
            // 
            this.comboBoxMapType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboBoxMapType.Location = new System.Drawing.Point(380, 1);
            this.comboBoxMapType.Margin = new System.Windows.Forms.Padding(1);
            this.comboBoxMapType.MinimumSize = new System.Drawing.Size(145, 0);
            this.comboBoxMapType.Name = "comboBoxMapType";
            this.comboBoxMapType.Size = new System.Drawing.Size(170, 23);
            this.comboBoxMapType.TabIndex = 12;
            this.comboBoxMapType.Text = "cmbMapType";
            this.comboBoxMapType.Child = this.comboBoxMaps1;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 15);
            this.linkLabel1.Location = new System.Drawing.Point(744, 0);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(56, 26);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "StreetView on";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            this.splitContainerMain.Size = new System.Drawing.Size(800, 547);
            this.splitContainerMain.SplitterDistance = 200;
            this.splitContainerMain.TabIndex = 0;
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.elementHost1.Location = new System.Drawing.Point(391, 1);
            this.elementHost1.Margin = new System.Windows.Forms.Padding(1);
            this.elementHost1.MinimumSize = new System.Drawing.Size(80, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(170, 23);
            this.elementHost1.TabIndex = 12;
            this.elementHost1.Text = "comboBoxMapType";
            this.elementHost1.Child = this.comboBoxMaps2;
            // 
            // SyMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(260, 0);
            this.Name = "SyMapControl";
            this.Size = new System.Drawing.Size(800, 600);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
    
        }
    
        #endregion Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Its text, "StreetView on" or "StreetView off", is the state that linkLabel1_LinkClicked
        /// reads and flips.
        /// </summary>
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Read-only text box; clicking it or pressing Enter opens the search panel, and searches
        /// write the address back into it.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox txtBoxSearchAddress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BradaVan.Common.Visual.Images.Components.SyImageToolStripDropDownButton toolStripDropDownButton1;
        private BradaVan.Common.Visual.Images.Components.SyImageToolStripButton btnLocateAddress;
        private BradaVan.Common.Visual.Images.Components.SyImageToolStripButton btnRemoveAddress;
        /// <summary>
        /// Windows Forms host whose Child is the WPF selector comboBoxMaps1; DeinitMaps removes it
        /// from the layout, detaches the child and disposes it.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost comboBoxMapType;
        private BradaVan.Common.Visual.Images.Components.SyImageToolStripButton btnPrintMap;
        private BradaVan.Common.Visual.Images.Components.SyImageToolStripButton btnDraw;
        /// <summary>
        /// Second header row, 26 px tall; its visibility is paired with a splitter distance of 52,
        /// and hiding it resets the distance to 26.
        /// </summary>
        private BradaVan.ZenleMex.Draw.SyDrawTool syDrawTool1;
        /// <summary>
        /// Panel1 holds the optional drawing-items control and starts collapsed; Panel2 holds every
        /// engine control, stacked.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private ComboBoxMaps comboBoxMaps2;
    }
}
