/*
 * Serves as the common Windows Forms base control for map implementations. Nearly every map
 * operation is a virtual method whose default does nothing or returns false, null or 1. Derived
 * controls override these and report activity through the protected On... helpers, which raise the
 * public events. Arrow_Add and Arrow_Delete are built entirely from the polyline and pushpin
 * methods, so overriding those also changes how arrows behave. Load state is held in LoadProgress
 * and m_browserMapsloadStatus, and the static SyMapLoadCount event is shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace BradaVan.ZenleMex
{
    /// <summary>
    /// Handler signatures for the map-specific events declared below; each is raised only through
    /// its matching protected On... method.
    /// </summary>
    public delegate void SelectionChangeHandler(object sender, SelectionChangeEventArgs e);
    public delegate void BeforeDblClickHandler(object sender, BeforeDblClickEventArgs e);
    public delegate void SyMapMouseDownHandler(object sender, SyMapMouseEventArgs e);
    public delegate void SyMapMouseDoubleClickHandler(object sender, SyMapMouseEventArgs e);
    public delegate void SyMapMouseMoveHandler(object sender, SyMapMouseEventArgs e);
    public delegate void SyMapLoadCountHandler(object sender, SyMapLoadCountEventArgs e);
    // FOR ZENLEMEX
    [System.Runtime.InteropServices.ComVisible(true)]
    public class IMaps : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The attribute targets the event's backing delegate field, so subscriber lists are left
        /// out when the control is binary-serialized.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler AfterViewChange;
        [field: NonSerialized()]
        public event EventHandler MapIdle;
        [field: NonSerialized()]
        public event EventHandler TilesLoaded;
        [field: NonSerialized()]
        public event SelectionChangeHandler SelectionChange;
        [field: NonSerialized()]
        public event BeforeDblClickHandler BeforeDblClick;
        [field: NonSerialized()]
        public event SyMapMouseDoubleClickHandler SyMapDoubleClick;
        [field: NonSerialized()]
        public event SyMapMouseDownHandler SyMapMouseDown;
        [field: NonSerialized()]
        public event SyMapMouseMoveHandler SyMapMouseMove;

        /// <summary>
        /// Being static, this one event is shared by all IMaps instances, so a single subscription
        /// hears load counts from every map; the MapType in the args tells them apart.
        /// </summary>
        [field: NonSerialized()]
        public static event SyMapLoadCountHandler SyMapLoadCount;
        /// <summary>
        /// Only derived classes can set this, and OnSyMapLoadCount copies it into every load-count
        /// notification.
        /// </summary>
        public SyMapType MapType { get; protected set; }
        internal MapConfig MapConfig { get; set; }
        internal SyMapControl ParentMapControl { get; set; }
        public IMaps()
        {
            InitializeComponent();
        }

        // to be overriden
        public virtual void Init()
        {

        }
        /// <summary>
        /// The base returns an already-completed false without any real asynchronous work, so a map
        /// type that does not override this reports a failed load.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<bool> LoadMap()
        {
            return (await System.Threading.Tasks.Task.FromResult(false));
        }
        public virtual void ResetMap()
        {

        }
        public virtual void DeinitializeMap()
        {

        }
        public virtual void FocusMap()
        {

        }
        /// <summary>
        /// The null check skips the raise when nothing is subscribed; the sender is passed through
        /// unchanged, so a subclass can forward the object that actually went idle.
        /// </summary>
        protected void OnMapIdle(object sender, EventArgs e)
        {
            if (MapIdle != null)
            {
                MapIdle(sender, e);
            }

        }
        protected void OnTilesLoaded(object sender, EventArgs e)
        {
            if (TilesLoaded != null)
            {
                TilesLoaded(sender, e);
            }
        }
        protected void OnAfterViewChange(object sender, EventArgs e)
        {
            if (AfterViewChange != null)
            {
                AfterViewChange(sender, e);
            }
        }
        protected void OnSelectionChange(object sender, SelectionChangeEventArgs e)
        {
            if (SelectionChange != null)
            {
                SelectionChange(sender, e);
            }
        }
        protected void OnBeforeDblClick(object sender, BeforeDblClickEventArgs e)
        {
            if (BeforeDblClick != null)
            {
                BeforeDblClick(sender, e);
            }
        }
        protected void OnSyMapDoubleClick(object sender, SyMapMouseEventArgs e)
        {
            if (SyMapDoubleClick != null)
            {
                SyMapDoubleClick(sender, e);
            }
        }

        protected void OnSyMapMouseDown(object sender, SyMapMouseEventArgs e)
        {
            if (SyMapMouseDown != null)
            {
                SyMapMouseDown(sender, e);
            }
        }
        // mouse move
        protected void OnSyMapMouseMove(object sender, SyMapMouseEventArgs e)
        {
            if (SyMapMouseMove != null)
            {
                SyMapMouseMove(sender, e);
            }
        }
        /// <summary>
        /// Always reports a count-up (IsCountUp = true) with this control as sender; there is no
        /// count-down path here.
        /// </summary>
        protected void OnSyMapLoadCount()
        {
            if (SyMapLoadCount != null)
            {
                SyMapLoadCount(this, new SyMapLoadCountEventArgs() { IsCountUp = true, MapType = this.MapType });
            }
        }
        /// <summary>
        /// Starts at 1 until a derived map changes it.
        /// </summary>
        protected double m_mapAltitude = 1;
        protected string m_lastError = "";
        /// <summary>
        /// True only for the exact LoadSuccessful state; every other LoadProgress value, including
        /// intermediate ones, counts as not successful.
        /// </summary>
        internal bool IsLoadSuccessful { get { return this.LoadProgress == LoadProgressType.LoadSuccessful; } }
        internal string LastError { get { return m_lastError; } }
        internal BrowserLoadStatusType BrowserMapsLoadStatus { get { return this.m_browserMapsloadStatus; } }
        protected BrowserLoadStatusType m_browserMapsloadStatus = BrowserLoadStatusType.None;
        /// <summary>
        /// Keys spell the BrowserLoadStatusType member names exactly and use the default
        /// case-sensitive comparer, so a status string such as "loadsuccessful" will not match.
        /// </summary>
        protected Dictionary<string, BrowserLoadStatusType> LoadStatusDict = new Dictionary<string, BrowserLoadStatusType>
        {
            {"None", BrowserLoadStatusType.None},
            {"LoadingScript", BrowserLoadStatusType.LoadingScript},
            {"LoadScriptDone", BrowserLoadStatusType.LoadScriptDone},
            {"LoadingMap", BrowserLoadStatusType.LoadingMap},
            {"MapNull", BrowserLoadStatusType.MapNull},
            {"LoadMapError", BrowserLoadStatusType.LoadMapError},
            {"LoadSuccessful", BrowserLoadStatusType.LoadSuccessful }
        };
        internal LoadProgressType LoadProgress { get; set; }
        public virtual void GoToAddress(string address)
        {
        }
        public virtual bool CheckWithinRegion(double lat, double lon)
        {
            return false;
        }
        public virtual MapFrame GetVisibleArea()
        {
            return null;
        }
        public virtual void GoToOutline(MapFrame outline) { }
        public virtual void GoToOutlineForTracks(MapFrame sumArea) { }
        public virtual void GoToLatLngAlt(double lat, double lng, double alt) { }
        public virtual void GoToLatLng(double lat, double lng) { }
        /// <summary>
        /// The zoom defaults all return 1, so the base reports the same level before and after
        /// zooming.
        /// </summary>
        public virtual double ZoomIn() { return 1; }
        public virtual double ZoomOut() { return 1; }
        public virtual double GetZoomLevel() { return 1; }
        public virtual object GeoCircle_Add(SyCircleOptions cOptions) { return null; }
        public virtual void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions) { }
        public virtual void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions) { }
        public virtual void GeoCircle_Delete(object polygon) { }
        public virtual object Polyline_Add(SyPolylineOptions pOptions) { return null; }
        public virtual void Polyline_UpdateAllWayPoints(object polyline, List<SyLatLng> wayPoints) { }

        public virtual void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint) { }

        public virtual void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint, int max) { }
        public virtual void Polyline_Delete(object polyline) { }
        public virtual void Polyline_UpdateColorOnly(object polyline, Color lineforecolor) { }
        public virtual void Polyline_UpdateVisibility(object polyline, bool visible) { }
        public virtual object Polygon_Add(SyPolygonOptions pgOptions) { return null; }
        public virtual void Polygon_UpdateWayPoints(object polygon, List<SyLatLng> wayPoints) { }
        /// <summary>
        /// Delegates to Polygon_UpdateWayPoints, so a subclass that overrides only that method also
        /// changes what finalizing does.
        /// </summary>
        public virtual void Polygon_Finalize(object polygon, List<SyLatLng> wayPoints)
        {
            Polygon_UpdateWayPoints(polygon, wayPoints); // for now
        }
        public virtual void Polygon_Delete(object polygon) { }
        public virtual void Polygon_UpdateColorOnly(object o, SyPolygonOptions options)
        {
        }
        /// <summary>
        /// Builds an arrow from a polyline that carries the arrow's line settings and waypoints,
        /// plus a pushpin at the last waypoint as the head. For 3 waypoints the pin goes at index
        /// 2; with 0 or 1 waypoint no pin is made and Pushpin stays null. A null WayPoints list
        /// throws at the Count check, after the polyline has already been added.
        /// </summary>
        public virtual object Arrow_Add(SyArrowOptions aOptions)
        {
            SyPolylineOptions lOptions = new SyPolylineOptions();
            lOptions.LineForeColor = aOptions.LineForeColor;
            lOptions.LineOpacity = aOptions.LineOpacity;
            lOptions.LineVisible = aOptions.LineVisible;
            lOptions.LineWeight = aOptions.LineWeight;
            lOptions.WayPoints = aOptions.WayPoints;
            lOptions.Text = aOptions.Text;
            object polyline = this.Polyline_Add(lOptions);
            object pushpin = null;
            // The head is placed only when the line has a distinct end point, which takes at least
            // two waypoints.
            if (aOptions.WayPoints.Count > 1)
            {
                SyPushpinOptions pOptions = new SyPushpinOptions();
                pOptions.ColorIndex = aOptions.ColorIndex;
                pOptions.ImageKey = aOptions.ImageKey;
                pOptions.Lat = aOptions.WayPoints[aOptions.WayPoints.Count - 1].Lat;
                pOptions.Lng = aOptions.WayPoints[aOptions.WayPoints.Count - 1].Lng;
                pushpin = this.Pushpin_Add(pOptions);
            }
            WebArrow arrow = new WebArrow(polyline, pushpin);
            return arrow;
        }
        /// <summary>
        /// The `as` cast yields null for anything that is not a WebArrow, and the next line then
        /// throws a NullReferenceException. The polyline is removed first; the pushpin may be null
        /// for short arrows and is still passed to Pushpin_Delete, whose base version just returns
        /// true.
        /// </summary>
        public virtual void Arrow_Delete(object arrow)
        {
            WebArrow webArrow = arrow as WebArrow;
            this.Polyline_Delete(webArrow.Polyline);
            this.Pushpin_Delete(webArrow.Pushpin);
        }
        public virtual object Pushpin_Add(SyPushpinOptions pOptions) { return null; }
        public virtual void Pushpin_Move(object marker, SyPushpinOptions pOptions) { }
        public virtual void Pushpin_UpdateNote(object marker, string description) { }

        public virtual void Pushpin_UpdateImage(object marker, SyPushpinOptions pOptions)
        {
        }
        public virtual void Pushpin_UpdateBalloonState(object marker, SyBalloonState balloonState) { }
        public virtual bool Pushpin_HasObj(object pushpin, object marker)
        {
            return false;
        }
        public virtual bool Pushpin_Delete(object marker)
        {
            return true;
        }
        public virtual bool Pushpin_UpdateVisibility(object pushpin, SyPushpinOptions pOptions)
        {
            return true;
        }
        public virtual SyPoint Pushpin_GetScreenPosition(object pushpin)
        {
            return new SyPoint();
        }
        public virtual void Pushpin_DrawDottedLine(object pushpin, SyPushpinOptions spOptions, Color lcolor)
        {
        }
        public virtual void Pushpin_DeleteDottedLine(object pushpin)
        {
        }
        /// <summary>
        /// Sizes the bitmap to the whole control and brings it to the front before drawing, so
        /// other controls do not cover the capture. It also writes the image to a file named "tmp"
        /// in the current working directory. The caller receives the Bitmap and must dispose it.
        /// </summary>
        public virtual Bitmap GetImageShot(ImageShotKind imageShotKind)
        {
            Bitmap pImg = new Bitmap(this.Width, this.Height);
            this.BringToFront();
            this.DrawToBitmap(pImg, this.ClientRectangle);
            pImg.Save("tmp");
            return pImg;
        }
        /// <summary>
        /// Lets derived maps skip costly per-move work, such as coordinate conversion, when no
        /// handler is attached.
        /// </summary>
        protected bool IsMouseMoveSubscribed
        {
            get
            {
                return this.SyMapMouseMove != null;
            }
        }
        #region Address
        /// <summary>
        /// The base versions of all address lookups return null rather than an empty result, so
        /// callers must check for null.
        /// </summary>
        public virtual SyGeoAddress GetTopLocationFromAddress(string address)
        {

            return null;
        }
        public virtual SyGeoAddress GetTopLocationFromAddress(SyAddress syAddress)
        {

            return null;
        }
        public virtual List<SyGeoAddress> GetLocationsFromAddress(string address)
        {
            return null;
        }
        public virtual List<SyGeoAddress> GetLocationsFromAddress(SyAddress syAddress)
        {
            return null;
        }
        public virtual void GoToAddress(SyAddress syAddress)
        {
        }
        #endregion

        /// <summary>
        /// components stays null unless something assigns it, in which case only the base disposal
        /// runs; base.Dispose is reached in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: font-based autoscaling against a 6x13 base font and a default size of
        /// 664x474 pixels, with layout suspended while these are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "IMaps";
            this.Size = new System.Drawing.Size(664, 474);
            this.ResumeLayout(false);
        }
    }
}
