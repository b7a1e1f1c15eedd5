/*
 * Hosts an ArcGIS WPF map inside a user control and lets a parent SyMapControl draw pushpins,
 * polylines, polygons, circles and arrows on it in latitude and longitude. Init stores the config
 * and the parent, then calls SwithLayer, which builds the Map once and has DoSwitchLayer insert
 * one base layer chosen by the config's map type. When that layer initializes, m_Layer_Initialized
 * reprojects the two graphics layers if needed and queues addgraphiclayer on the Dispatcher; that
 * call puts the graphics layers back on the map, restores the saved view and marks loading
 * successful. Shape methods project each coordinate to Web Mercator when the map uses WKID 102100.
 * They return the created Graphic as an opaque object, which the matching update and delete calls
 * take back. Mouse and extent events are converted back to geographic coordinates and re-raised as
 * this control's own events, and tile events are debounced into ArcTilesLoaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using ESRI.ArcGIS.Client;
using ESRI.ArcGIS.Client.Geometry;
using ESRI.ArcGIS.Client.Projection;
using ESRI.ArcGIS.Client.Symbols;
using ESRI.ArcGIS.Client.Toolkit;
using Envelope = ESRI.ArcGIS.Client.Geometry.Envelope;
using Point = System.Windows.Point;
using MapPoint = ESRI.ArcGIS.Client.Geometry.MapPoint;
using Polygon = ESRI.ArcGIS.Client.Geometry.Polygon;
using Polyline = ESRI.ArcGIS.Client.Geometry.Polyline;
using Geometry = ESRI.ArcGIS.Client.Geometry.Geometry;
using PointCollection = ESRI.ArcGIS.Client.Geometry.PointCollection;
using BradaVan.Common.Visual.Tools;
using BradaVan.Common.Visual.ExtensionClasses;
using BradaVan.Global.Tools;
using System.Runtime.CompilerServices;
using ESRI.ArcGIS.Client.Toolkit.DataSources;
using System.Web.Script.Serialization;

namespace BradaVan.ZenleMex
{
    public partial class ArcGISMapsWpf : UserControl
    {
        #region arc event handles

        /// <summary>
        /// Raised by _tilesTimer_Tick once tile loading has been quiet for the timer interval. Only
        /// the local folder and online layers feed that timer.
        /// </summary>
        public event EventHandler ArcTilesLoaded;
        public event EventHandler ArcAfterViewChange;
        /// <summary>
        /// Raised from a pushpin click, with the clicked Graphic as sender, when the parent reports
        /// a subscription.
        /// </summary>
        public event SelectionChangeHandler ArcSelectionChange;
        /// <summary>
        /// The three mouse events carry latitude first and longitude second. These are geographic
        /// degrees when the map is in Web Mercator, and raw map units otherwise.
        /// </summary>
        public event SyMapMouseDoubleClickHandler ArcSyMapDoubleClick;
        public event SyMapMouseDownHandler ArcSyMapMouseDown;
        public event SyMapMouseMoveHandler ArcSyMapMouseMove;

        #endregion

        /// <summary>
        /// Source tag passed to Log.WriteException by the mouse and hyperlink handlers; the layer
        /// and shape handlers log with an empty tag instead.
        /// </summary>
        const string Ls = "ArcGISMapsWpf";        
        /// <summary>
        /// Debounce timer: every tile loading or loaded event restarts it, so it only elapses after
        /// a full interval passes with no tile activity.
        /// </summary>
        System.Timers.Timer _tilesTimer;

        Map _aMap;
        /// <summary>
        /// Each base-layer kind is cached in its own field. Switching back to a config with the
        /// same path or URL reinserts the cached instance instead of building a new one.
        /// </summary>
        ArcGISLocalTileCacheLayer _localFolderLayer;
        ArcGISDynamicMapServiceLayer _privateDynamicServiceLayer;
        ArcGISTiledMapServiceLayer _privateTiledServiceLayer;
        ArcGISTiledMapServiceLayer _onlineServiceLayer;

        /// <summary>
        /// Holds polylines and pushpin dotted lines, while _graphicLayer holds pushpins, polygons
        /// and circles. Both stay null until the first base layer initializes, so shape calls made
        /// before LoadProgress reaches LoadSuccessful have no layer to use. SwitchSpatialReference
        /// can replace both fields with new layer objects; the Graphic instances themselves are
        /// carried over.
        /// </summary>
        GraphicsLayer _customGraphicsLayer;
        GraphicsLayer _graphicLayer;

        SyMapControl _parentMapControl;
        /// <summary>
        /// Must be non-null before SwithLayer does anything. It also serves as the current config
        /// that SwithLayer compares against to skip a switch to the same config.
        /// </summary>
        MapConfig _mapConfig;
        /// <summary>
        /// Geographic view saved just before a layer switch and re-applied by
        /// SetExtentWithoutAdjust once the new base layer is ready; null until the first switch.
        /// </summary>
        MapFrame _prevVisArea = null;

        #region IMPLEMENTATORS
        #region IMapSystemBase_Impl
        /// <summary>
        /// Set to LoadInProgress at the start of SwithLayer and to LoadSuccessful in
        /// addgraphiclayer. It stays in progress when DoSwitchLayer rejects the configured path or
        /// URL, because no layer initializes then.
        /// </summary>
        internal LoadProgressType LoadProgress { get; set; }
        internal MapConfig MapConfig { get { return _mapConfig; } }
        internal Map Map { get { return _aMap; } }
        #endregion

        WebMercator _mercator = new WebMercator();//convert Web Mercator to geographic
        #endregion

        #region Constructors
        public ArcGISMapsWpf()
        {
            InitializeComponent();
			
            // Elapsed of System.Timers.Timer runs on a thread-pool thread, so ArcTilesLoaded is
            // raised off the UI thread and subscribers that touch UI must marshal back.
            _tilesTimer = new System.Timers.Timer();
            // 500 ms of quiet after the last tile event counts as loading finished.
            _tilesTimer.Interval = 500;
            _tilesTimer.Elapsed += _tilesTimer_Tick;
        }
        #endregion

        #region eventhandler
        /// <summary>
        /// Double-click is gated only by the parent's Loaded flag. Move and down also check the
        /// parent's subscription flags.
        /// </summary>
        void m_aMap_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (_parentMapControl.Loaded)
                {
                    // ScreenToMap turns the cursor position into map units. When the map is in Web
                    // Mercator (WKID 102100) the point is converted to geographic, so Y is
                    // latitude and X is longitude when the event is raised.
                    MapPoint m = _aMap.ScreenToMap(e.GetPosition(_aMap));
                    if (m != null)
                    {
                        if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                        {
                            m = _mercator.ToGeographic(m) as MapPoint;
                        }
                        // Rechecked because the "as MapPoint" cast after conversion yields null if
                        // the conversion returns another geometry type.
                        if (m != null)
                        {
                            ArcSyMapDoubleClick(sender, new SyMapMouseEventArgs(m.Y, m.X));
                        }
                        // Marked handled only when the position resolved to a map point, which
                        // stops the routed event from travelling further up the tree.
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(Ls, ex);
            }
        }
        void m_aMap_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Both flags must be true, so the per-move conversion is skipped entirely when
                // nobody listens or the parent has not finished loading.
                if (_parentMapControl.IsMouseMoveSubscribed && _parentMapControl.Loaded)
                {
                    MapPoint m = _aMap.ScreenToMap(e.GetPosition(_aMap));
                    if (m != null)
                    {
                        if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                        {
                            m = _mercator.ToGeographic(m) as MapPoint;
                        }
                        if (m != null)
                        {
                            ArcSyMapMouseMove(sender, new SyMapMouseEventArgs(m.Y, m.X));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(Ls, ex);
            }
        }
        void m_aMap_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same conversion as the move handler, gated by the parent's mouse-down
                // subscription flag.
                if (_parentMapControl.IsMouseDownSubscribed && _parentMapControl.Loaded)
                {
                    MapPoint m = _aMap.ScreenToMap(e.GetPosition(_aMap));
                    if (m != null)
                    {
                        if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                        {
                            m = _mercator.ToGeographic(m) as MapPoint;
                        }
                        if (m != null)
                        {
                            ArcSyMapMouseDown(sender, new SyMapMouseEventArgs(m.Y, m.X));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(Ls, ex);
            }
        }
        void m_aMap_ExtentChanged(object sender, ExtentEventArgs e)
        {
            // The label is refreshed on every extent change, loaded or not. For example, a map
            // scale of 250000 shows "Scale = 25" through GetZoomLevel.
            LabelScale.Content = "Scale = " + GetZoomLevel();
            // After-view notifications go out only when the parent has subscribers and has
            // finished loading.
            if (_parentMapControl.IsAfterViewSubscribed && _parentMapControl.Loaded)
            {
                ArcAfterViewChange(this, new EventArgs());
            }
        }
        /// <summary>
        /// The selection event fires first, then the pushpin's balloon is toggled. The lookup
        /// relies on the "infoWindow" attribute that Pushpin_Add puts on every pushpin.
        /// </summary>
        void pushPin_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_parentMapControl.IsSelectionChangeSubscribed)
            {
                ArcSelectionChange(sender, new SelectionChangeEventArgs(sender));
            }
            InfoWindow iw = (sender as Graphic).Attributes["infoWindow"] as InfoWindow;
            iw.BringIntoView();
            // Flips the balloon, so a second click on the same pin closes what the first one
            // opened.
            iw.IsOpen = !iw.IsOpen;
        }
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            // Changes the URL of the cached online layer in place, so the street or imagery
            // basemap replaces the tiles without going through SwithLayer. The chosen URL
            // persists, because DoSwitchLayer reuses this layer object.
            if (StreetsRadioButton.IsChecked == true)
            {
                _onlineServiceLayer.Url = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Street_Map/MapServer";
            }
            else if (ImageryRadioButton.IsChecked == true)
            {
                _onlineServiceLayer.Url = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Imagery/MapServer";
            }
        }
        #endregion

        #region swith layer
        /// <summary>
        /// Switches the base map to selectMapConfig. Init calls it with init=true to build the Map.
        /// Later calls with the same config instance return early. _mapConfig must already be set,
        /// or nothing happens.
        /// </summary>
        public void SwithLayer(MapConfig selectMapConfig, bool init)
        {
            if (_mapConfig == null)
            {
                return;
            }
            // Set before the init check, so a real switch starts out marked as in progress until
            // addgraphiclayer finishes.
            LoadProgress = LoadProgressType.LoadInProgress;
            if (!init)
            {
                // On a later switch, passing the current config ends the call without touching the
                // layers.
                if (_mapConfig == selectMapConfig)
                {
                    return;
                }

                // A visible status label means the previous switch added no base layer and has no
                // meaningful extent. In that case the older _prevVisArea is kept rather than
                // overwritten.
                if (labelStatus.Visibility != Visibility.Visible)
                {
                    _prevVisArea = GetVisibleArea();
                }
                // Clearing removes the base layer and both graphics layers. addgraphiclayer adds
                // the graphics layers back once the new base layer initializes. The extent is
                // cleared so that the view afterwards comes from _prevVisArea.
                _aMap.Layers.Clear();
                _aMap.Extent = null;
            }

            // The Map is built only on the first call. It is inserted at child index 0 so it sits
            // behind every other child of mainGrid, including the info windows added later by
            // Pushpin_Add. The handlers are attached only here, so repeated switches never
            // subscribe them twice.
            if (_aMap == null)
            {
                _aMap = new Map();
                mainGrid.Children.Insert(0, this._aMap);
                _aMap.Background = Brushes.White;
                _aMap.WrapAround = true;
                _aMap.MouseDown += new MouseButtonEventHandler(m_aMap_MouseDown);
                _aMap.MouseMove += new MouseEventHandler(m_aMap_MouseMove);
                _aMap.MouseDoubleClick += new MouseButtonEventHandler(m_aMap_MouseDoubleClick);
                _aMap.ExtentChanged += new EventHandler<ExtentEventArgs>(m_aMap_ExtentChanged);
            }

            _mapConfig = selectMapConfig;

            // Both overlays are hidden on every switch. DoSwitchLayer shows the online buttons for
            // the Online type and the status label when the path or URL is unusable.
            onlineMapGrid.Visibility = System.Windows.Visibility.Hidden;
            labelStatus.Visibility = System.Windows.Visibility.Hidden;

            DoSwitchLayer();
        }
        protected virtual void DoSwitchLayer()
        {
            // The map type arrives as a string option and is parsed by name into EsriMapType.
            // Enum.Parse throws for a name that is not a member, and nothing here catches it. A
            // parsed value without a case adds no base layer.
            switch ((EsriMapType)Enum.Parse(typeof(EsriMapType), _mapConfig.Options[MapOptions.Esri_MapType]))
            {
                case EsriMapType.LocalFolder:
                    {
                        // A missing tile folder shows the status label and returns with no base
                        // layer. m_Layer_Initialized then never runs, so the graphics layers stay
                        // off the map and LoadProgress stays in progress.
                        if (!Directory.Exists(_mapConfig.Options[MapOptions.Esri_Uri]))
                        {
                            labelStatus.Visibility = System.Windows.Visibility.Visible;
                            return;
                        }
                        // Reuse requires the same folder path. The layer is inserted at index 0,
                        // below the graphics layers that addgraphiclayer appends. The cached layer
                        // already went through initialization when first built, so the handler is
                        // invoked directly. Its handlers from that first build are still attached,
                        // so none are added again.
                        if (_localFolderLayer != null && _localFolderLayer.TileCacheFilePath == _mapConfig.Options[MapOptions.Esri_Uri])
                        {
                            _aMap.Layers.Insert(0, _localFolderLayer);
                            m_Layer_Initialized(_localFolderLayer, null);
                        }
                        else
                        {
                            // A new cache layer hooks Initialized and also both tile events, which
                            // restart the debounce timer behind ArcTilesLoaded.
                            _localFolderLayer = new ArcGISLocalTileCacheLayer();
                            _localFolderLayer.TileCacheFilePath = _mapConfig.Options[MapOptions.Esri_Uri];
                            _localFolderLayer.Initialized += new EventHandler<EventArgs>(m_Layer_Initialized);
                            _localFolderLayer.TileLoaded += new EventHandler<TiledLayer.TileLoadEventArgs>(m_Layer_TilesLoaded);
                            _localFolderLayer.TileLoading += new EventHandler<TiledLayer.TileLoadEventArgs>(m_Layer_TileLoading);
                            _localFolderLayer.ID = "aLocalFolder";
                            _aMap.Layers.Insert(0, _localFolderLayer);
                        }
                    }
                    break;
                case EsriMapType.PrivateTiledService:
                    {
                        // An empty URI takes the same failure path as a missing folder: status
                        // label shown and no layer added.
                        if (_mapConfig.Options[MapOptions.Esri_Uri] == "")
                        {
                            labelStatus.Visibility = System.Windows.Visibility.Visible;
                            return;
                        }
                        if (_privateTiledServiceLayer != null && _privateTiledServiceLayer.Url == _mapConfig.Options[MapOptions.Esri_Uri])
                        {
                            _aMap.Layers.Insert(0, _privateTiledServiceLayer);
                            m_Layer_Initialized(_privateTiledServiceLayer, null);
                        }
                        else
                        {
                            // The private tiled and dynamic layers hook only Initialized, so
                            // ArcTilesLoaded is never raised while either is the base map.
                            _privateTiledServiceLayer = new ArcGISTiledMapServiceLayer();
                            _privateTiledServiceLayer.Url = _mapConfig.Options[MapOptions.Esri_Uri];
                            _aMap.Layers.Insert(0, _privateTiledServiceLayer);
                            _privateTiledServiceLayer.Initialized += new EventHandler<EventArgs>(m_Layer_Initialized);
                            _privateTiledServiceLayer.ID = "aPrivateTiledLayer";
                        }
                    }
                    break;
                case EsriMapType.PrivateDynamicService:
                    {
                        if (_mapConfig.Options[MapOptions.Esri_Uri] == "")
                        {
                            labelStatus.Visibility = System.Windows.Visibility.Visible;
                            return;
                        }
                        // Same reuse rule as the other private layers, keyed on the service URL.
                        if (_privateDynamicServiceLayer != null && _privateDynamicServiceLayer.Url == _mapConfig.Options[MapOptions.Esri_Uri])
                        {
                            _aMap.Layers.Insert(0, _privateDynamicServiceLayer);
                            m_Layer_Initialized(_privateDynamicServiceLayer, null);
                        }
                        else
                        {
                            _privateDynamicServiceLayer = new ArcGISDynamicMapServiceLayer();
                            _privateDynamicServiceLayer.Url = _mapConfig.Options[MapOptions.Esri_Uri];

                            _aMap.Layers.Insert(0, _privateDynamicServiceLayer);

                            _privateDynamicServiceLayer.ID = "aPrivateDynamicLayer";
                            _privateDynamicServiceLayer.Initialized += new EventHandler<EventArgs>(m_Layer_Initialized);
                        }
                    }
                    break;
                case EsriMapType.Online:
                    {
                        // The street and imagery buttons are shown only for this type. The cached
                        // online layer is reused whatever its current URL, so the last radio
                        // choice carries across switches.
                        onlineMapGrid.Visibility = System.Windows.Visibility.Visible;
                        if (_onlineServiceLayer != null)
                        {
                            _aMap.Layers.Insert(0, _onlineServiceLayer);
                            m_Layer_Initialized(_onlineServiceLayer, null);
                        }
                        else
                        {
                            _onlineServiceLayer = new ArcGISTiledMapServiceLayer();
                            // The first online layer always starts on the street map service,
                            // regardless of which radio button is checked.
                            _onlineServiceLayer.Url = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Street_Map/MapServer";

                            _aMap.Layers.Insert(0, _onlineServiceLayer);

                            _onlineServiceLayer.ID = "aPublicTiledLayer";
                            _onlineServiceLayer.Initialized += new EventHandler<EventArgs>(m_Layer_Initialized);
                            _onlineServiceLayer.TileLoaded += new EventHandler<TiledLayer.TileLoadEventArgs>(m_Layer_TilesLoaded);
                            _onlineServiceLayer.TileLoading += new EventHandler<TiledLayer.TileLoadEventArgs>(m_Layer_TileLoading);
                        }
                    }
                    break;
                default:
                    break;
            } 
        }

        /// <summary>
        /// Runs once per base-layer switch, either from the layer's Initialized event or directly
        /// when a cached layer is reused. The first call creates both graphics layers, which are
        /// empty, so there is nothing to reproject. Later calls reproject the existing graphics
        /// into the new base layer's spatial reference before queuing addgraphiclayer.
        /// </summary>
        protected void m_Layer_Initialized(object sender, EventArgs e)
        {
            try
            {
                if (_graphicLayer == null)
                {
                    _graphicLayer = new GraphicsLayer();
                    _customGraphicsLayer = new GraphicsLayer();
                
                    Dispatcher.BeginInvoke(new Action(addgraphiclayer));//必须在最小的dispatch上.否则引起框线的相关运算
                }
                else
                {
                    // The sender is the base layer just initialized. Both fields are passed by ref
                    // because SwitchSpatialReference may swap in new GraphicsLayer instances.
                    SpatialReference layerspatial = (sender as Layer).SpatialReference;
                    SwitchSpatialReference(ref _graphicLayer, layerspatial);
                    SwitchSpatialReference(ref _customGraphicsLayer, layerspatial);
                    
                    Dispatcher.BeginInvoke(new Action(addgraphiclayer));//必须在最小的dispatch上.否则引起框线的相关运算
                }
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
            }

        }
        protected void m_Layer_TilesLoaded(object sender, TiledLayer.TileLoadEventArgs e)
        {
            // Stop followed by Start restarts the interval. For example, tile events arriving
            // every 200 ms keep postponing the tick until 500 ms after the last one.
            _tilesTimer.Stop();
            _tilesTimer.Start();
        }
        protected void m_Layer_TileLoading(object sender, TiledLayer.TileLoadEventArgs e)
        {
            _tilesTimer.Stop();
            // Tile requests also restart the timer, so slow tiles that are still being fetched
            // delay the notification too.
            _tilesTimer.Start();
        }

        private void _tilesTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first because the timer's default AutoReset would otherwise raise the event
            // again every 500 ms while idle.
            _tilesTimer.Stop();
            
            if (ArcTilesLoaded != null)
                ArcTilesLoaded(this, e);
        }

        /// <summary>
        /// Rebuilds a graphics layer so its graphics match newSpatial. It returns without change
        /// when the layer is null or empty, or when its full extent already has the target WKID.
        /// Otherwise it moves every Graphic into a new layer and writes that layer back through the
        /// ref parameter.
        /// </summary>
        private void SwitchSpatialReference(ref GraphicsLayer graphicsLayer, SpatialReference newSpatial)
        {
            if (graphicsLayer == null)            
                return;
            if (graphicsLayer.Graphics.Count == 0)
                return;
            // Whether reprojection is needed is judged from the layer's full extent. The
            // per-graphic test below decides which graphics actually get converted.
            if (graphicsLayer.FullExtent != null && graphicsLayer.FullExtent.Extent != null && graphicsLayer.FullExtent.Extent.SpatialReference != null && newSpatial.WKID == graphicsLayer.FullExtent.Extent.SpatialReference.WKID)
                return;

            GraphicsLayer gf = new GraphicsLayer();
            // The renderer is carried over so graphics drawn by it look the same in the new layer.
            if (graphicsLayer.Renderer != null)
                gf.Renderer = graphicsLayer.Renderer;

            // A snapshot is taken because the collection is cleared next. Clearing before
            // re-adding keeps each Graphic in one layer at a time.
            List<Graphic> newgraphics = new List<Graphic>();
            foreach (Graphic g in graphicsLayer.Graphics)
                newgraphics.Add(g);

            graphicsLayer.Graphics.Clear();


            foreach (Graphic g in newgraphics)
            {
                if (newSpatial != null)
                {
                    // A geometry with no spatial reference is treated as already being in the new
                    // one and is not converted.
                    if (g.Geometry.SpatialReference == null)
                    {
                        g.Geometry.SpatialReference = newSpatial;
                    }
                    if (g.Geometry.SpatialReference.WKID != newSpatial.WKID)
                    {
                        // Only two references are handled. WKID 4326 goes to Web Mercator, and any
                        // other mismatched WKID is treated as Web Mercator and converted to
                        // geographic. For example, a pushpin drawn over the online layer and then
                        // moved onto a 4326 tile cache goes through ToGeographic.
                        if (g.Geometry.SpatialReference.WKID == 4326)
                        {
                            g.Geometry = _mercator.FromGeographic(g.Geometry);
                        }
                        else
                        {
                            g.Geometry = _mercator.ToGeographic(g.Geometry);
                        }
                        // Each balloon anchor is a MapPoint in the old projection, so the
                        // InfoWindow is rebuilt on the projected point. Content and open state are
                        // carried over, and the old window is removed from the grid. This assumes
                        // a graphic with an "infoWindow" attribute, a pushpin, has a point geometry;
                        // lines and polygons carry none and keep theirs.
                        if (g.Attributes.ContainsKey("infoWindow"))
                        {
                            InfoWindow iw = g.Attributes["infoWindow"] as InfoWindow;
                            g.Attributes.Remove("infoWindow");

                            mainGrid.Children.Remove(iw);
                            // The Map is set to the current map so the rebuilt balloon tracks pans
                            // and zooms just as the one it replaces.
                            InfoWindow newiw = new InfoWindow()
                            {
                                Content = iw.Content,
                                Anchor = (MapPoint)g.Geometry,
                                Map = _aMap,
                                IsOpen = iw.IsOpen,
                            };

                            g.Attributes.Add("infoWindow", newiw);
                            mainGrid.Children.Add(newiw);
                        }
                    }
                    gf.Graphics.Add(g);
                }


            }
            // Replaces the caller's field. The old, now empty layer is left behind, so graphic
            // handles held by callers keep working.
            graphicsLayer = gf;
        }

        /// <summary>
        /// Appends both graphics layers after the base layer so they draw above it, re-applies the
        /// saved view and marks loading successful. It runs on every successful switch because
        /// SwithLayer cleared the layers. On the first init _prevVisArea is still null, so the view
        /// is left as the base layer sets it.
        /// </summary>
        private void addgraphiclayer()
        {
            try
            {
                _aMap.Layers.Add(_graphicLayer);
                _aMap.Layers.Add(_customGraphicsLayer);
                SetExtentWithoutAdjust();
                LoadProgress = LoadProgressType.LoadSuccessful;
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
            }

        }

        /// <summary>
        /// Must precede every other member. _mapConfig is set before SwithLayer because SwithLayer
        /// returns at once while it is null. The parent's Loaded and subscription flags gate every
        /// event this control raises.
        /// </summary>
        public void Init(SyMapControl parentMapControl, MapConfig mapConfig)
        {
            _mapConfig = mapConfig;            
            _parentMapControl = parentMapControl;
            
            SwithLayer(mapConfig, true);
        }

        private void m_onlineServiceLayer_InitializationFailed(object sender, EventArgs e)
        {
            LoadProgress = LoadProgressType.LoadFailed;
        }

        private void m_localFolderLayer_InitializationFailed(object sender, EventArgs e)
        {
            LoadProgress = LoadProgressType.LoadFailed;
        }
        #endregion

        #region BingMap Interface
        #region MapFrame
        /// <summary>
        /// Has no body; calling it leaves the map as it is.
        /// </summary>
        public void ResetMap()
        {
        }

        public void FocusMap()
        {
            this.Focus();
        }

        /// <summary>
        /// True when the point falls strictly inside the central box between one fifth and four
        /// fifths of the map's width and height. For example, on a 1000 by 500 map, X must lie in
        /// (200, 800) and Y in (100, 400).
        /// </summary>
        public bool CheckWithinRegion(double lat, double lon)
        {
            // MapPoint takes x then y, so longitude comes first and latitude second.
            MapPoint gLatLng = new MapPoint(lon, lat);
            MapPoint point = gLatLng;
            if (_aMap.SpatialReference.WKID == 102100)
            {
                point = (MapPoint)_mercator.FromGeographic(gLatLng);
            }
            Point po = _aMap.MapToScreen(point, true);
            double w = _aMap.ActualWidth;
            double h = _aMap.ActualHeight;
            if (po.X > w / 5 && po.X < w * 4 / 5
                && po.Y > h / 5 && po.Y < h * 4 / 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the current view in geographic degrees when the map is in Web Mercator, or in
        /// raw map units otherwise. It returns null before the map has an extent. Lt and Rt hold
        /// the X bounds and Bm and Tp the Y bounds.
        /// </summary>
        public MapFrame GetVisibleArea()
        {
            if (_aMap.Extent == null)
            {
                return null;
            }
            MapFrame mapframe = new MapFrame();
            Geometry extent = this._aMap.Extent;
            if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
            {
                extent = _mercator.ToGeographic(this._aMap.Extent);
            }
            mapframe.Bm = extent.Extent.YMin;
            mapframe.Lt = extent.Extent.XMin;
            mapframe.Tp = extent.Extent.YMax;
            mapframe.Rt = extent.Extent.XMax;

            return mapframe;
        }
        /// <summary>
        /// Re-applies the view saved by SwithLayer, skipping the SyMapHelper.Adjust step that
        /// GoToOutline uses. It does nothing until a view has been saved and the map has a spatial
        /// reference from its base layer.
        /// </summary>
        public void SetExtentWithoutAdjust()
        {            
            if (_aMap != null && this._aMap.SpatialReference != null && _prevVisArea != null)
            {
                // The envelope is built from the saved corners and projected to Web Mercator when
                // the map needs it, mirroring GetVisibleArea's conversion in reverse.
                Geometry p = new Envelope(_prevVisArea.Lt, _prevVisArea.Tp, _prevVisArea.Rt, _prevVisArea.Bm);
                if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                {
                    p = _mercator.FromGeographic(p);
                }
                _aMap.Extent = p as Envelope;
            }
        }

        /// <summary>
        /// Adjusts the frame through SyMapHelper.Adjust with the config's Type, builds an envelope
        /// from the adjusted corners, projects it when needed and zooms to it. It does nothing
        /// before the base layer gives the map a spatial reference.
        /// </summary>
        public void GoToOutline(MapFrame outline)
        {
            if (_aMap != null && this._aMap.SpatialReference != null)
            {
                AdjustedFrame af = SyMapHelper.Adjust(outline, _mapConfig.Type);

                Geometry p = new Envelope(af.yleft, af.xtop, af.yright, af.xbottom);
                Geometry pp = p;
                if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                {
                    pp = _mercator.FromGeographic(p);
                }

                _aMap.ZoomTo(pp);
            }
        }
        /// <summary>
        /// Zooms so that a track's frame is fully visible, but only ever widens the view. It never
        /// zooms in past the current extent.
        /// </summary>
        public void GoToOutlineForTracks(MapFrame outline)
        {
            AdjustedFrame af = SyMapHelper.Adjust(outline, _mapConfig.Type);
            // Pads each side by 0.001 degrees before projection, which gives a frame around a
            // single point a non-zero size of 0.002 by 0.002.
            af.yleft = af.yleft - 0.001;
            af.xtop = af.xtop + 0.001;
            af.yright = af.yright + 0.001;
            af.xbottom = af.xbottom - 0.001;

            // The current area is in map units. The new area is measured after projection, so the
            // comparison uses the same units.
            double cur = _aMap.Extent.Width * _aMap.Extent.Height;

            Envelope p = new Envelope(af.yleft, af.xtop, af.yright, af.xbottom);
            Geometry pp = p;
            if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
            {
                pp = _mercator.FromGeographic(p);
            }
            double newarea = pp.Extent.Width * pp.Extent.Height;                        
            // A target larger than the view is zoomed to directly. Otherwise the target is united
            // with the current extent. For example, with a current 10 by 10 view and a 2 by 2
            // track box, the union keeps at least the current view.
            if (cur < newarea)
            {
                _aMap.ZoomTo(pp);                
                return;
            }
            MapPoint polygonMapPoint = pp.Extent.GetCenter();
            pp = pp.Extent.Union(_aMap.Extent);

            _aMap.ZoomTo(pp);
                        
        }
        /// <summary>
        /// The altitude argument is ignored; only the position is used.
        /// </summary>
        public void GoToLatLngAlt(double lat, double lng, double alt)
        {
            GoToLatLng(lat, lng);
        }

        public void GoToLatLng(double lat, double lng)
        {
            MapPoint p = new MapPoint(lng, lat);
            Geometry geo2 = p;
            if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
            {
                geo2 = _mercator.FromGeographic(p);
            }

            // PanTo moves the centre to the point and leaves the scale unchanged.
            _aMap.PanTo(geo2);
        }
        public double ZoomIn()
        {
            // A zoom factor of 2 zooms in and 0.5 zooms out. The returned Scale is read right
            // after the call.
            _aMap.Zoom(2);
            return _aMap.Scale;
        }
        public double ZoomOut()
        {
            _aMap.Zoom(0.5);
            return _aMap.Scale;
        }

        public double GetZoomLevel()
        {
            // Divides the map scale by 10000. For example, a scale of 50000 gives 5; this value
            // also feeds the scale label.
            return _aMap.Scale / 10000;
        }
        #endregion

        #region Arrows
        /// <summary>
        /// Builds an arrow from a polyline through all waypoints plus a pushpin at the last
        /// waypoint, and bundles both in a WebArrow for Arrow_Delete.
        /// </summary>
        public object Arrow_Add(SyArrowOptions aOptions)
        {
            SyPolylineOptions polylineOptions = new SyPolylineOptions();
            polylineOptions.LineForeColor = aOptions.LineForeColor;
            polylineOptions.LineOpacity = aOptions.LineOpacity;
            polylineOptions.LineVisible = aOptions.LineVisible;
            polylineOptions.LineWeight = aOptions.LineWeight;
            polylineOptions.WayPoints = aOptions.WayPoints;
            polylineOptions.Text = aOptions.Text;
            object line = Polyline_Add(polylineOptions);
            object pushpin = null;
            // The head pushpin is only made for two or more waypoints. With zero or one waypoint,
            // the WebArrow carries a null pushpin.
            if (aOptions.WayPoints.Count > 1)
            {
                SyPushpinOptions pushpinOptions = new SyPushpinOptions();
                pushpinOptions.ColorIndex = aOptions.ColorIndex;
                pushpinOptions.ImageKey = aOptions.ImageKey;
                pushpinOptions.Lat = aOptions.WayPoints[aOptions.WayPoints.Count - 1].Lat;
                pushpinOptions.Lng = aOptions.WayPoints[aOptions.WayPoints.Count - 1].Lng;
                pushpin = Pushpin_Add(pushpinOptions);
            }
            WebArrow arrow = new WebArrow(line, pushpin);
            return arrow;
        }
        public void Arrow_Delete(object arrow)
        {
            WebArrow webarrow = arrow as WebArrow;
            // Pushpin_Delete returns true for a null pushpin, so an arrow built without a head
            // also goes through here.
            Polyline_Delete(webarrow.Polyline);
            Pushpin_Delete(webarrow.Pushpin);
        }

        #endregion

        #region Circle
        /// <summary>
        /// Draws the circle as an ordinary polygon built by SyMapHelper.GetPgOptions, which
        /// receives 80 as its second argument. It returns that polygon Graphic, or null if building
        /// it throws.
        /// </summary>
        public object GeoCircle_Add(SyCircleOptions cOptions)
        {            
            try
            {
               return Polygon_Add(SyMapHelper.GetPgOptions(cOptions, 80));                
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
            }
            return null;
        }
        public void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions)
        {
            try
            {
                SyPolygonOptions pgOptions = SyMapHelper.GetPgOptions(cOptions, 80);
                // Only the ring's points are replaced; the fill and border symbol from creation
                // are kept.
                Polygon_UpdateWayPoints(geoCircle, pgOptions.WayPoints);
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
            }
        }
        /// <summary>
        /// Same work as GeoCircle_Update: the whole ring is recomputed from the options, whatever
        /// changed.
        /// </summary>
        public void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions)
        {
            try
            {
                SyPolygonOptions pgOptions = SyMapHelper.GetPgOptions(cOptions, 80);
                Polygon_UpdateWayPoints(geoCircle, pgOptions.WayPoints);
            }
            catch (Exception ex)
            {
                Log.WriteException("", ex);
            }
        }

        public void GeoCircle_Delete(object geoCircle)
        {
            Graphic wm = geoCircle as Graphic;
            // Circles live in _graphicLayer because Polygon_Add puts them there.
            _graphicLayer.Graphics.Remove(wm);
        }
        #endregion

        #region Polyline
        /// <summary>
        /// Draws a single-path line through the waypoints in order and adds it to
        /// _customGraphicsLayer. It returns the Graphic that the update, colour, visibility and
        /// delete calls take.
        /// </summary>
        public object Polyline_Add(SyPolylineOptions plOptions)
        {
            PointCollection pc = new PointCollection();
            foreach (SyLatLng p in plOptions.WayPoints)
            {
                // Waypoints come as latitude/longitude pairs, and MapPoint wants x as longitude
                // and y as latitude. Unlike Polygon_Add, no range check drops out-of-range
                // coordinates.
                MapPoint p2 = new MapPoint(p.Lng, p.Lat);
                if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                {
                    p2 = _mercator.FromGeographic(p2) as MapPoint;
                }            
                pc.Add(p2);
            }
                        
            ObservableCollection<PointCollection> polylinepath = new ObservableCollection<PointCollection>();
            polylinepath.Add(pc);
            Polyline polyline = new Polyline();
            polyline.Paths = polylinepath;
            // Tagging the geometry with the map's reference lets SwitchSpatialReference later tell
            // whether the line needs reprojection.
            polyline.SpatialReference = _aMap.SpatialReference;

            SimpleLineSymbol lsimbol = new SimpleLineSymbol();
            if (plOptions.EndType != SyPolylineEndType.None)
            {
                // The end decoration comes from a resource whose key is the EndType name followed
                // by "ControlTemplate"; a None end type keeps the default line.
                lsimbol.ControlTemplate = Resources[plOptions.EndType.ToString() + "ControlTemplate"] as ControlTemplate;                
            }

            lsimbol.Color = plOptions.LineForeColor.ToSolidColorBrush();
            lsimbol.Style = plOptions.IsDashed ? SimpleLineSymbol.LineStyle.Dash : SimpleLineSymbol.LineStyle.Solid;
            lsimbol.Width = plOptions.LineWeight;

           
            Graphic wm = new Graphic
            {
                Symbol = lsimbol,
                Geometry = polyline
            };
            //can't see the borderline if the graphic layer is a non-visible empty layer.
            _customGraphicsLayer.Graphics.Add(wm);
            return wm;            
        }

        public void Polyline_UpdateAllWayPoints(object polyline, List<SyLatLng> wayPoints)
        {
            // Refills the first path in place, so the Graphic the caller holds stays valid. It
            // does nothing for a non-Graphic, a non-polyline geometry or a line with no path.
            Graphic wm = polyline as Graphic;
            if (wm != null)
            {
                Polyline pl = wm.Geometry as Polyline;
                if(pl==null)
                    return;
                if (pl.Paths.Count > 0)
                {
                    PointCollection pc = pl.Paths[0];
                    // Clearing and re-adding all points replaces the whole track, so the new list
                    // fully decides the line's shape.
                    pc.Clear();
                    foreach (SyLatLng p in wayPoints)
                    {
                        MapPoint p2 = new MapPoint(p.Lng, p.Lat);
                        if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                        {
                            p2 = _mercator.FromGeographic(p2) as MapPoint;
                        }                    

                        pc.Add(p2);
                    }
                }
            }
        }

        public void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint)
        {
            // Appends one point to the end of the first path, projected like every other waypoint,
            // and leaves existing points untouched.
            Graphic wm = polyline as Graphic;
            if (wm != null)
            {
                Polyline pl = wm.Geometry as Polyline;
                if (pl == null)
                    return;
                if (pl.Paths.Count > 0)
                {
                    PointCollection pc = pl.Paths[0];

                    MapPoint p2 = new MapPoint(waypoint.Lng, waypoint.Lat);
                    if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                    {
                        p2 = _mercator.FromGeographic(p2) as MapPoint;
                    }
                    pc.Add(p2);
                }
            }
        }

        //if the points are optimized, that's when you don't render the tracks, but you render the highfidelity points, which is a certain number
        //you receive after the main server has optimized it.
        public void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint, int max)
        {
            Graphic wm = polyline as Graphic;
            if (wm != null)
            {
                Polyline pl = wm.Geometry as Polyline;
                if (pl == null)
                    return;
                if (pl.Paths.Count > 0)
                {
                    PointCollection pc = pl.Paths[0];

                    // Drops the oldest points until at most max remain, then appends the new one,
                    // so the line holds at most max + 1 points. For example, with max 3 and 5
                    // points, two are removed and one is added, leaving 4.
                    while (pc.Count > max)
                        pc.RemoveAt(0);

                    MapPoint p2 = new MapPoint(waypoint.Lng, waypoint.Lat);
                    if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                    {
                        p2 = _mercator.FromGeographic(p2) as MapPoint;
                    }
                    pc.Add(p2);

                }
            }
        }

        public void Polyline_Delete(object polyline)
        {
            Graphic wm = polyline as Graphic;
            // Lines only live in _customGraphicsLayer, so passing a polygon or pushpin here
            // removes nothing.
            _customGraphicsLayer.Graphics.Remove(wm);                        
        }
        public void Polyline_UpdateColorOnly(object polyline, System.Drawing.Color lineforecolor)
        {
            Graphic wm = polyline as Graphic;
            if (wm != null)
            {
                SimpleLineSymbol sm = wm.Symbol as SimpleLineSymbol;
                if (sm != null)
                {
                    // Mutates the existing symbol, so the width, dash style and end template stay
                    // as they were.
                    sm.Color = lineforecolor.ToSolidColorBrush();
                }
            }
        }        
        /// <summary>
        /// Shows or hides a line by adding it to or removing it from _customGraphicsLayer; the
        /// caller keeps the Graphic either way. The Contains checks prevent duplicate adds and
        /// harmless double removes. A re-shown line goes to the end of the collection.
        /// </summary>
        public void Polyline_UpdateVisibility(object polyline, bool isVisible)
        {
            Graphic wm = polyline as Graphic;
            if (wm != null)
            {
                if (isVisible)
                {
                    if (!_customGraphicsLayer.Graphics.Contains(wm))
                    {
                        _customGraphicsLayer.Graphics.Add(wm);
                    }
                }
                else
                {
                    if (_customGraphicsLayer.Graphics.Contains(wm))
                    {
                        _customGraphicsLayer.Graphics.Remove(wm);
                    }
                }
            }
        }
        #endregion

        #region Polygon
        /// <summary>
        /// Draws one filled ring and adds it to _graphicLayer, returning the Graphic.
        /// </summary>
        public object Polygon_Add(SyPolygonOptions pgOptions)
        {
            PointCollection pc = new PointCollection();
            foreach (SyLatLng p in pgOptions.WayPoints)
            {
                // Points with longitude beyond ±180 or latitude beyond ±90 are skipped instead of
                // projected. For example, a waypoint at longitude 190 is left out of the ring.
                if (Math.Abs(p.Lng) > 180 || Math.Abs(p.Lat) > 90)
                {
                    continue;
                }
                MapPoint p2 = new MapPoint(p.Lng, p.Lat);
                if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                {
                    p2 = _mercator.FromGeographic(p2) as MapPoint;
                }                             

                pc.Add(p2);
            }
            ObservableCollection<PointCollection> polyonpath = new ObservableCollection<PointCollection>();
            polyonpath.Add(pc);
            Polygon polygon = new Polygon();
            polygon.Rings = polyonpath;
            polygon.SpatialReference = _aMap.SpatialReference;

            SimpleFillSymbol fsimbol = new SimpleFillSymbol();
            fsimbol.Fill = pgOptions.FillForeColor.ToSolidColorBrush();
            // Opacity is set on the fill brush only, so the border drawn with the line colour
            // stays fully opaque.
            fsimbol.Fill.Opacity = pgOptions.FillOpacity;
            fsimbol.BorderBrush = pgOptions.LineForeColor.ToSolidColorBrush();
            fsimbol.BorderThickness = pgOptions.LineWeight;

            Graphic wm = new Graphic
            {
                Symbol = fsimbol,
                Geometry = polygon,
                Selected= false
            };
            

            _graphicLayer.Graphics.Add(wm);
            return wm;            
        }
        public void Polygon_UpdateWayPoints(object polygon, List<SyLatLng> wayPoints)
        {
            Graphic wm = polygon as Graphic;
            if (wm != null)
            {
                Polygon pg = wm.Geometry as Polygon;
                if (pg == null)
                    return;
                if (pg.Rings.Count > 0)
                {
                    // Rebuilds the first ring in place with the same range filter as Polygon_Add.
                    // The symbol is kept, so the style does not change.
                    PointCollection pc = pg.Rings[0];
                    pc.Clear();
                    foreach (SyLatLng p in wayPoints)
                    {
                        if (Math.Abs(p.Lng) > 180 || Math.Abs(p.Lat) > 90)
                        {
                            continue;
                        }
                        MapPoint p2 = new MapPoint(p.Lng, p.Lat);
                        if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                        {
                            p2 = _mercator.FromGeographic(p2) as MapPoint;
                        }                        
                        pc.Add(p2);
                    }
                }
                // Selection is cleared after every ring update.
                wm.Selected = false;
            }
        }

        public void Polygon_Delete(object polygon)
        {
            Graphic wm = polygon as Graphic;
            _graphicLayer.Graphics.Remove(wm);            
        }
        public void Polygon_UpdateColorOnly(object polygon, SyPolygonOptions options)
        {
            Graphic wm = polygon as Graphic;
            if (wm != null)
            {
                SimpleFillSymbol fill = wm.Symbol as SimpleFillSymbol;
                if (fill != null)
                {
                    // Fresh brushes replace both fill and border, and the fill opacity is
                    // re-applied to the new fill brush. The border thickness stays.
                    fill.BorderBrush = options.LineForeColor.ToSolidColorBrush();
                    fill.Fill = options.FillForeColor.ToSolidColorBrush();
                    fill.Fill.Opacity = options.FillOpacity;
                }
            }
        }

        #endregion

        #region Pushpin
        /// <summary>
        /// Builds a picture marker at the given position, adds it to _graphicLayer, and creates its
        /// balloon InfoWindow as a child of mainGrid. The Graphic carries the balloon under
        /// "infoWindow" for the other pushpin calls.
        /// </summary>
        public object Pushpin_Add(SyPushpinOptions pOptions)
        {
            // Waits for the map to load by sleeping one second per pass. count reaches 6 on the
            // sixth pass, which is greater than 5 and breaks the loop, so the wait is at most
            // about six seconds. The pushpin is built afterwards whether or not the map loaded.
            if (!_aMap.IsLoaded)
            {
                int count = 0;
                while (!_aMap.IsLoaded)
                {
                    Thread.Sleep(1000);
                    count++;
                    if (count > 5)
                    {
                        break;
                    }
                }
            }
            // The icon file name is the image key, a dash, the colour index and ".png"; the same
            // rule is repeated in Move, UpdateImage and UpdateVisibility.
            BitmapImage myBitmapImage = BitmapTools.GetBitmapImage(SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png"));
            
            PictureMarkerSymbol myImageSymbol = new PictureMarkerSymbol();
            myImageSymbol.Source = myBitmapImage;
            // Offsetting by half the width centres the icon horizontally on the point.
            myImageSymbol.OffsetX = myBitmapImage.Width / 2;
            // Icons whose key contains "antenna_black2" are offset by their full height, so the
            // bottom edge sits on the point. All others are centred vertically.
            myImageSymbol.OffsetY = pOptions.ImageKey.Contains("antenna_black2")?myBitmapImage.Height:myBitmapImage.Height / 2;

            MapPoint p = new MapPoint(pOptions.Lng, pOptions.Lat);
            Geometry geo2 = p;
            if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
            {
                geo2 = _mercator.FromGeographic(p);
            }

            Graphic wm = new Graphic
            {
                Symbol = myImageSymbol,
                Geometry = geo2,                
            };
            Label label=new Label();
            label.Content = pOptions.Title;
            //lable has a default border and background already.
            label.Background = Brushes.WhiteSmoke; 
            // The label is the hover tip showing the pushpin title.
            wm.MapTip = label;
            // A left click raises selection change and toggles the balloon through
            // pushPin_MouseLeftButtonUp.
            wm.MouseLeftButtonUp += new MouseButtonEventHandler(pushPin_MouseLeftButtonUp);

            _graphicLayer.Graphics.Add(wm);

            InfoWindow infoWindow = new InfoWindow();

            string description = pOptions.Note;
            // A null NoteObject falls back to the plain Note string. Otherwise the note items are
            // formatted into a TextBlock by PushPin_CreateContent.
            if (pOptions.NoteObject == null)
            {
                infoWindow.Content = description;
            }
            else
            {
               infoWindow.Content = PushPin_CreateContent(pOptions.NoteObject);
            }
            infoWindow.Anchor = wm.Geometry as MapPoint;
            // A negative top margin equal to OffsetY shifts the balloon up. For example, a
            // 32-pixel-high centred icon has OffsetY 16, so the balloon is moved up 16 pixels.
            infoWindow.Margin = new Thickness(0,-myImageSymbol.OffsetY,0,0);
            infoWindow.Map = _aMap;
            infoWindow.BringIntoView();
            // This attribute is read by the click handler, Move, UpdateNote, UpdateBalloonState,
            // Delete and SwitchSpatialReference. Each of them expects a pushpin made here.
            wm.Attributes.Add("infoWindow", infoWindow);
            // The balloon is a child of mainGrid, not part of any map layer, so it has to be
            // removed from the grid separately when the pin is deleted or reprojected.
            mainGrid.Children.Add(infoWindow);
            return wm;
        }

        /// <summary>
        /// Rebuilds the symbol from the options, so the image and colour can change along with the
        /// position. It then moves the geometry and refreshes the balloon's content. The balloon
        /// margin set by Pushpin_Add is not recomputed.
        /// </summary>
        public void Pushpin_Move(object pushpin, SyPushpinOptions pOptions)
        {
            BitmapImage myBitmapImage = BitmapTools.GetBitmapImage(SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png"));
            PictureMarkerSymbol myImageSymbol = new PictureMarkerSymbol();
            myImageSymbol.Source = myBitmapImage;
            myImageSymbol.OffsetX = myBitmapImage.Width / 2;
            myImageSymbol.OffsetY = pOptions.ImageKey.Contains("antenna_black2") ? myBitmapImage.Height : myBitmapImage.Height / 2;
            
            MapPoint p = new MapPoint(pOptions.Lng, pOptions.Lat);
            Geometry geo = p;
            if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
            {
                geo = _mercator.FromGeographic(p);
            }
                        
            Graphic wm = pushpin as Graphic;            
            wm.Symbol = myImageSymbol;
            wm.Geometry = geo;

            InfoWindow infoWindow = wm.Attributes["infoWindow"] as InfoWindow;
            if (pOptions.NoteObject != null)
            {                
                infoWindow.Content = PushPin_CreateContent(pOptions.NoteObject);
            }
            else
            {                
                infoWindow.Content = pOptions.Note;
            }
            // The anchor is re-pointed to the new geometry so the balloon follows the moved pin.
            infoWindow.Anchor = wm.Geometry as MapPoint;
        }

        public void Pushpin_UpdateNote(object pushpin, string description)
        {            
            Graphic wm = pushpin as Graphic;
            InfoWindow infoWindow = wm.Attributes["infoWindow"] as InfoWindow;
            // A plain string replaces whatever was shown, including formatted note content.
            infoWindow.Content = description;
        }

        /// <summary>
        /// Formats note items into one wrapping TextBlock. Each item gives an optional grey
        /// small-caps label line, then a black value line. For example, label "Speed" and value
        /// "40" show as a small-caps SPEED line followed by 40.
        /// </summary>
        private TextBlock PushPin_CreateContent(List<SyPushpinOptions.NoteItems> pushpinItems)
        {
            TextBlock tb = new TextBlock();
            tb.TextWrapping = TextWrapping.Wrap;
            foreach (SyPushpinOptions.NoteItems pItem in pushpinItems)
            {
                // Items with an empty label add only their value line.
                if (pItem.label != "")
                {
                    // SmallCaps
                    Run label = new SmallCapsRun();
                    label.Text = pItem.label + "\n";

                    tb.Inlines.Add(label);
                }

                Run run = new Run();
                // A font size of zero or less keeps the TextBlock's default size.
                if (pItem.fontsize > 0)
                {
                    run.FontSize = pItem.fontsize;
                }
                run.Text = pItem.value + "\n";
                run.Foreground = Brushes.Black;
                tb.Inlines.Add(run);
            }
            return tb;
        }

        public void Pushpin_UpdateBalloonState(object pushpin, SyBalloonState balloonState)
        {
            if (pushpin != null)
            {
                Graphic wm = pushpin as Graphic;
                
                InfoWindow infoWindow = wm.Attributes["infoWindow"] as InfoWindow;
                infoWindow.BringIntoView();
                // Only geoDisplayBalloon opens the balloon; every other state closes it. A null
                // pushpin is ignored.
                infoWindow.IsOpen = (balloonState == SyBalloonState.geoDisplayBalloon);
            }
        }

        public void Pushpin_UpdateImage(object pushpin, SyPushpinOptions pOptions)
        {
            BitmapImage pimg = BitmapTools.GetBitmapImage(SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png"));
            Graphic wm = pushpin as Graphic;
            if (wm != null && wm.Symbol != null)
            {
                // An existing PictureMarkerSymbol is reused, so its offsets are kept and only the
                // image source changes. Hidden pins, whose Symbol is null, are skipped entirely,
                // so they keep their old image when shown again.
                PictureMarkerSymbol pm = (wm.Symbol as PictureMarkerSymbol) ?? new PictureMarkerSymbol();
                pm.Source = pimg;
                wm.Symbol = pm;
                // The z-index comes from the options and decides stacking among overlapping
                // graphics.
                wm.SetZIndex(pOptions.ZIndex);
            }
        }

        public bool Pushpin_HasObj(object pushpin, object marker)
        {
            // Plain reference equality between the handle and the marker.
            if (pushpin == marker)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A null pushpin counts as deleted. Otherwise the balloon is removed from mainGrid and the
        /// result of removing the Graphic from _graphicLayer is returned. A dotted line from
        /// Pushpin_DrawDottedLine lives in the other layer and is only removed by
        /// Pushpin_DeleteDottedLine.
        /// </summary>
        public bool Pushpin_Delete(object pushpin)
        {
            if (pushpin == null)
            {
                return true;
            }
            Graphic wm = pushpin as Graphic;
            InfoWindow iw = wm.Attributes["infoWindow"] as InfoWindow;
            mainGrid.Children.Remove(iw);
            return _graphicLayer.Graphics.Remove(wm);
        }

        public bool Pushpin_UpdateVisibility(object pushpin, SyPushpinOptions pOptions)
        {
            Graphic wm = pushpin as Graphic;
            if (wm != null)
            {
                // Hiding drops the symbol but leaves the Graphic and its balloon in place. Showing
                // rebuilds the symbol only when it is missing, so a visible pin keeps its current
                // image. The result is false only when the handle is not a Graphic.
                if (pOptions.IsVisible)
                {
                    if (wm.Symbol == null)
                    {
                        BitmapImage myBitmapImage = BitmapTools.GetBitmapImage(SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png"));
                        PictureMarkerSymbol myImageSymbol = new PictureMarkerSymbol { Source = myBitmapImage };
                        myImageSymbol.OffsetX = myBitmapImage.Width / 2;
                        myImageSymbol.OffsetY = pOptions.ImageKey.Contains("antenna_black2") ? myBitmapImage.Height : myBitmapImage.Height / 2;
                        wm.Symbol = myImageSymbol;
                    }

                }
                else
                {
                    wm.Symbol = null;
                }
                return true;
            }
            return false;
        }

        public SyPoint Pushpin_GetScreenPosition(object pushpin)
        {
            // A handle that is not a point Graphic returns a default SyPoint instead of failing.
            SyPoint sp = new SyPoint();
            Graphic wm = pushpin as Graphic;
            if (wm != null)
            {
                MapPoint p = wm.Geometry as MapPoint;
                if (p != null)
                {
                    Point p1 = this.Map.MapToScreen(p);
                    sp.Y = p1.Y;
                    sp.X = p1.X;
                }
            }
            return sp;
        }
        /// <summary>
        /// Draws a dashed 2-pixel line from the pin straight south along its longitude. The start
        /// point is the position in pOptions, not the Graphic's current geometry. Each pin gets at
        /// most one such line, stored on the pin under "dottedline".
        /// </summary>
        public void Pushpin_DrawDottedLine(object pushpin, SyPushpinOptions pOptions, System.Drawing.Color lcolor)
        {
            if (pushpin == null)
            {
                return;
            }
            Graphic wm = pushpin as Graphic;
            if (wm.Attributes.ContainsKey("dottedline"))
            {
                return;
            }
            PointCollection pc = new PointCollection();
            List<SyLatLng> lstpts = new List<SyLatLng>();
            lstpts.Add(new SyLatLng(pOptions.Lat, pOptions.Lng));
            // The line stops at latitude -89.9 rather than -90 because Web Mercator cannot project
            // the pole itself.
            lstpts.Add(new SyLatLng(-89.9, pOptions.Lng));
            foreach (SyLatLng p in lstpts)
            {
                MapPoint p2 = new MapPoint(p.Lng, p.Lat);
                if (_aMap.SpatialReference != null && _aMap.SpatialReference.WKID == 102100)
                {
                    p2 = _mercator.FromGeographic(p2) as MapPoint;
                }                
                pc.Add(p2);
            }
            ObservableCollection<PointCollection> polylinepath = new ObservableCollection<PointCollection>();
            polylinepath.Add(pc);
            Polyline polyline = new Polyline();
            polyline.Paths = polylinepath;
            polyline.SpatialReference = _aMap.SpatialReference;

            SimpleLineSymbol lsimbol = new SimpleLineSymbol();
            lsimbol.Color = lcolor.ToSolidColorBrush();
            lsimbol.Style = SimpleLineSymbol.LineStyle.Dash;
            lsimbol.Width = 2.0;

            Graphic g = new Graphic
            {
                Symbol = lsimbol,
                Geometry = polyline
            };
            // The attribute ties the line to its pin so Pushpin_DeleteDottedLine can find and
            // remove it. It also blocks a second line from being drawn.
            wm.Attributes.Add("dottedline", g);
            _customGraphicsLayer.Graphics.Add(g);
        }

        public void Pushpin_DeleteDottedLine(object pushpin)
        {
            Graphic wm = pushpin as Graphic;
            if (wm == null)
            {
                return;
            }
            // The attribute is removed only after the line has been taken out of
            // _customGraphicsLayer. A later draw call can then create a fresh line.
            if (wm.Attributes.ContainsKey("dottedline"))
            {
                Graphic g = wm.Attributes["dottedline"] as Graphic;
                if (g != null)
                {
                    _customGraphicsLayer.Graphics.Remove(g);
                    wm.Attributes.Remove("dottedline");
                }
            }
        }
        #endregion
        #endregion       

        #region Size Change
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Keeps mainGrid, and so the map inserted into it, sized to the whole control.
            mainGrid.Height = this.ActualHeight;
            mainGrid.Width = this.ActualWidth;
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // ProcessStartInfo on .NET Framework uses shell execute by default, so the link
                // opens in the system's default handler for that URI. A failure to start is
                // logged, and the event is then left unhandled.
                Process.Start(new ProcessStartInfo(e.Uri.OriginalString));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Log.WriteException(Ls, ex);
            }
        }
        #endregion

        /// <summary>
        /// Run style used for note labels in balloons: all small caps, semibold, 12 points, in grey
        /// (RGB 111, 111, 111).
        /// </summary>
        public class SmallCapsRun : Run
        {
            public SmallCapsRun()
            {
                this.Typography.Capitals = System.Windows.FontCapitals.AllSmallCaps;
                this.FontWeight = System.Windows.FontWeights.SemiBold;
                this.FontSize= 12.0;
                this.Foreground= new SolidColorBrush(System.Windows.Media.Color.FromRgb(111, 111, 111));
                
            }
        }
    }
}
