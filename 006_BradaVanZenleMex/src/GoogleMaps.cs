using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace BradaVan.ZenleMex
{
    /// <summary>
    /// The Google Maps engine: GoogleMapsWpf (WebView2 with GoogleMaps.html) hosted in this WinForms
    /// control. LoadMap loads the Google JS API with the configured key, then the load status of the
    /// page is polled until the map is up or has failed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GoogleMaps : IMaps
    {
        protected GoogleMapsWpf googleMapsWpf1;
        private readonly Timer _loadTimer = new Timer { Interval = 100 };
        private DateTime _loadStarted;

        public GoogleMaps()
        {
            MapType = SyMapType.GoogleMaps;
            googleMapsWpf1 = new GoogleMapsWpf();
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = googleMapsWpf1 });
            _loadTimer.Tick += LoadTimer_Tick;
        }

        public override void Init()
        {
            DoInit(SyMapFiles.FpGoogleMaps);
        }

        /// <summary>Forwards the page's events (through WebViewInterop) to the IMaps events.</summary>
        protected void DoInit(string sourceFile)
        {
            WebViewInterop w = googleMapsWpf1.WebViewInterop;
            w.GoogleBoundsChanged += (s, e) => OnAfterViewChange(this, e);
            w.GoogleMapIdle += (s, e) => OnMapIdle(this, e);
            w.GoogleTilesLoaded += (s, e) => OnTilesLoaded(this, e);
            w.GooglePushpinClicked += (s, e) => OnSelectionChange(this, e);
            w.GoogleSyMapDoubleClick += (s, e) => OnSyMapDoubleClick(this, e);
            w.GoogleSyMapMouseDown += (s, e) => OnSyMapMouseDown(this, e);
            w.GoogleSyMapMouseMove += (s, e) => OnSyMapMouseMove(this, e);
        }

        public override async Task<bool> LoadMap()
        {
            LoadProgress = LoadProgressType.LoadInProgress;
            string url = "https://maps.googleapis.com/maps/api/js?v=3";
            GoogleMapsKeysConfig keys = ParentMapControl.SyMapParams.GoogleMapsKeysConfig;
            GoogleMapsKeyInfo key = keys.GetKey();
            if (keys.UseGoogleMapsKeyType == GoogleMapsKeyType.BradaVanApiKey || keys.UseGoogleMapsKeyType == GoogleMapsKeyType.PrivateApiKey)
                url += "&key=" + key.Key;
            else if (keys.UseGoogleMapsKeyType != GoogleMapsKeyType.NoApiKey)
                url += "&client=" + key.ClientId + "&channel=" + key.Channel;
            await googleMapsWpf1.LoadScript(url);
            OnSyMapLoadCount();
            AfterLoadMap();
            return true;
        }

        /// <summary>Polls the page's load status; gives up after 30 s.</summary>
        protected void AfterLoadMap()
        {
            _loadStarted = DateTime.Now;
            _loadTimer.Start();
        }

        private void LoadTimer_Tick(object sender, EventArgs e)
        {
            object status = googleMapsWpf1.GetLoadStatus();
            if (status != null && LoadStatusDict.TryGetValue(status.ToString(), out BrowserLoadStatusType s))
                m_browserMapsloadStatus = s;
            if (m_browserMapsloadStatus == BrowserLoadStatusType.LoadSuccessful)
            {
                LoadProgress = LoadProgressType.LoadSuccessful;
            }
            else if (m_browserMapsloadStatus == BrowserLoadStatusType.MapNull || m_browserMapsloadStatus == BrowserLoadStatusType.LoadMapError
                || (DateTime.Now - _loadStarted).TotalSeconds > 30)
            {
                m_lastError = Convert.ToString(googleMapsWpf1.GetLastError());
                LoadProgress = LoadProgressType.LoadFailed;
            }
            else
            {
                OnSyMapLoadCount();
                return;
            }
            _loadTimer.Stop();
        }

        public void ChangeStreetViewVisibility(bool visible) { googleMapsWpf1.ChangeStreetViewVisibility(visible); }

        public override void ResetMap() { googleMapsWpf1.ResetMap(); }
        public override void DeinitializeMap() { _loadTimer.Stop(); }
        public override void FocusMap() { googleMapsWpf1.FocusMap(); }
        public override void GoToAddress(string address) { googleMapsWpf1.GoToAddress(address); }
        public override bool CheckWithinRegion(double lat, double lon) { return googleMapsWpf1.CheckWithinRegion(lat, lon); }
        public override MapFrame GetVisibleArea() { return googleMapsWpf1.GetVisibleArea(); }
        public override void GoToOutline(MapFrame outline) { googleMapsWpf1.GoToOutline(SyMapHelper.Adjust(outline, MapType)); }
        public override void GoToOutlineForTracks(MapFrame outline) { googleMapsWpf1.GoToOutlineForTracks(SyMapHelper.Adjust(outline, MapType)); }
        public override void GoToLatLngAlt(double lat, double lng, double alt) { googleMapsWpf1.GoToLatLngAlt(lat, lng, alt); }
        public override void GoToLatLng(double lat, double lng) { googleMapsWpf1.GoToLatLng(lat, lng); }
        public override double ZoomIn() { return googleMapsWpf1.ZoomIn(); }
        public override double ZoomOut() { return googleMapsWpf1.ZoomOut(); }
        public override double GetZoomLevel() { return googleMapsWpf1.GetZoomLevel(); }
        public override object GeoCircle_Add(SyCircleOptions o) { return googleMapsWpf1.GeoCircle_Add(o); }
        public override void GeoCircle_Update(object c, SyCircleOptions o) { googleMapsWpf1.GeoCircle_Update(c, o); }
        public override void GeoCircle_UpdateRadius(object c, SyCircleOptions o) { googleMapsWpf1.GeoCircle_UpdateRadius(c, o); }
        public override void GeoCircle_Delete(object c) { googleMapsWpf1.GeoCircle_Delete(c); }
        public override object Polyline_Add(SyPolylineOptions o) { return googleMapsWpf1.Polyline_Add(o); }
        public override void Polyline_UpdateAllWayPoints(object p, List<SyLatLng> w) { googleMapsWpf1.Polyline_UpdateAllWayPoints(p, w); }
        public override void Polyline_UpdateWithAdditionalWayPoint(object p, SyLatLng w) { googleMapsWpf1.Polyline_UpdateWithAdditionalWayPoint(p, w); }
        public override void Polyline_Optimized_UpdateWithAdditionalWayPoint(object p, SyLatLng w, int max) { googleMapsWpf1.Polyline_Optimized_UpdateWithAdditionalWayPoint(p, w, max); }
        public override void Polyline_Delete(object p) { googleMapsWpf1.Polyline_Delete(p); }
        public override void Polyline_UpdateColorOnly(object p, Color c) { googleMapsWpf1.Polyline_UpdateColorOnly(p, c); }
        public override void Polyline_UpdateVisibility(object p, bool v) { googleMapsWpf1.Polyline_UpdateVisibility(p, v); }
        public override object Polygon_Add(SyPolygonOptions o) { return googleMapsWpf1.Polygon_Add(o); }
        public override void Polygon_UpdateWayPoints(object p, List<SyLatLng> w) { googleMapsWpf1.Polygon_UpdateWayPoints(p, w); }
        public override void Polygon_Delete(object p) { googleMapsWpf1.Polygon_Delete(p); }
        public override void Polygon_UpdateColorOnly(object p, SyPolygonOptions o) { googleMapsWpf1.Polygon_UpdateColorOnly(p, o); }
        public override object Pushpin_Add(SyPushpinOptions o) { return googleMapsWpf1.Pushpin_Add(o); }
        public override void Pushpin_Move(object p, SyPushpinOptions o) { googleMapsWpf1.Pushpin_Move(p, o); }
        public override void Pushpin_UpdateNote(object p, string d) { googleMapsWpf1.Pushpin_UpdateNote(p, d); }
        public override void Pushpin_UpdateImage(object p, SyPushpinOptions o) { googleMapsWpf1.Pushpin_UpdateImage(p, o); }
        public override void Pushpin_UpdateBalloonState(object p, SyBalloonState s) { googleMapsWpf1.Pushpin_UpdateBalloonState(p, s); }
        public override bool Pushpin_HasObj(object p, object m) { return googleMapsWpf1.Pushpin_HasObj(p, m); }
        public override bool Pushpin_Delete(object p) { return googleMapsWpf1.Pushpin_Delete(p); }
        public override bool Pushpin_UpdateVisibility(object p, SyPushpinOptions o) { return googleMapsWpf1.Pushpin_UpdateVisibility(p, o); }
        public override SyPoint Pushpin_GetScreenPosition(object p) { return googleMapsWpf1.Pushpin_GetScreenPosition(p); }
        public override void Pushpin_DrawDottedLine(object p, SyPushpinOptions o, Color c) { googleMapsWpf1.Pushpin_DrawDottedLine(p, o, c); }
        public override void Pushpin_DeleteDottedLine(object p) { googleMapsWpf1.Pushpin_DeleteDottedLine(p); }

        public override List<SyGeoAddress> GetLocationsFromAddress(string address) { return GoogleGeocoding.Geocode(address); }
        public override List<SyGeoAddress> GetLocationsFromAddress(SyAddress a) { return GoogleGeocoding.Geocode(a.ToString()); }
        public override SyGeoAddress GetTopLocationFromAddress(string address) { return GetLocationsFromAddress(address).FirstOrDefault(); }
        public override SyGeoAddress GetTopLocationFromAddress(SyAddress a) { return GetLocationsFromAddress(a).FirstOrDefault(); }
    }
}
