/*
 * Hosts a Bing Maps web page inside a WinForms WebBrowser and carries out the IMaps operations by
 * calling named JavaScript functions on that page through InvokeScript. Init points the browser at
 * the map page and exposes this object to its script. LoadMap must then pick an API key, pass it
 * to the page and poll until the page's start function reports success. Shapes and pushpins are
 * created in the page, and their script-side handles are returned to callers, who pass them back
 * to the update and delete methods. Polylines and polygons are built through a shared script-side
 * waypoint buffer that is cleared, filled point by point and then consumed. The page calls back
 * into public methods such as bMapMouseDown, which parse coordinates and raise the base class's
 * map events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using BradaVan.Common.Visual;

namespace BradaVan.ZenleMex
{
    [ComVisible(true)]
    public partial class BingMaps : IMaps
    {
        /// <summary>
        /// Sets up the designer-built browser, tags the map type and creates the stopwatch used to
        /// tell single clicks from double clicks; the page itself is not loaded until Init runs.
        /// </summary>
        public BingMaps()
        {
            InitializeComponent();

            MapType = SyMapType.BingMaps;
            webBrowser.ScrollBarsEnabled = false;

            // Created but not started here; bMapMouseDown restarts it on every press.
            _prevMouseDown = new Stopwatch();
        }

        public override void Init()
        {
            // Setting ObjectForScripting before the Url lets the loaded page call this object's
            // public methods; the class's ComVisible attribute is what allows that.
            webBrowser.ObjectForScripting = this;
            webBrowser.Url = new Uri(SyMapFiles.FpBingMaps);
        }

        /// <summary>
        /// Despite the async signature, this runs synchronously on the calling thread, blocking
        /// with Thread.Sleep while it polls; the only await is on an already completed task.
        /// </summary>
        public override async Task<bool> LoadMap()
        {
            try
            {
                var key = "";
                // The configured key type picks the key: the shared key is stored encrypted and
                // decrypted here, while a private key is used as stored.
                var keysType = ParentMapControl.SyMapParams.BingMapsKeysConfig.UseBingMapsKeyType;

                switch (keysType)
                {
                    case BingMapsKeyType.BradaVanKey:
                        key = ParentMapControl.SyMapParams.BingMapsKeysConfig.BradaVanBingMapsKey;
                        key = new Global.Tools.EncryptString().Decrypting(key, "<ENCRYPTION_KEY_PLACEHOLDER>");
                        break;

                    case BingMapsKeyType.PrivateKey:
                        key = ParentMapControl.SyMapParams.BingMapsKeysConfig.PrivateBingMapsKey;
                        break;
                }

                LoadProgress = LoadProgressType.LoadInProgress;
                // Lets the UI process pending messages so the in-progress state can show before
                // the blocking loop below.
                Application.DoEvents();

                // InvokeScript yields null while the page or its startBMap function is not ready
                // yet, so a null result means try again.
                dynamic result = webBrowser.Document.InvokeScript("startBMap", new object[] { key });
                var loopCount = 0;
                while (result == null)
                {
                    result = webBrowser.Document.InvokeScript("startBMap", new object[] { key }); ;
                    OnSyMapLoadCount();
                    Application.DoEvents();
                    Thread.Sleep(100);

                    // The post-increment compares the old count, so the loop breaks on the 102nd
                    // retry; with 100 ms sleeps that is about 10 seconds of waiting before giving
                    // up with a null result.
                    if (loopCount++ > 100)
                        break;
                }

                // Only a script result of 1 is success; any other, or an exception, fails the load.
                if ((result != null) && ((int)result == 1))
                {
                    LoadProgress = LoadProgressType.LoadSuccessful;
                    return true;
                }
            }
            catch (Exception exp)
            {
                // Any failure, including the cast of a non-integer script result, is shown to the
                // user and then falls through to the failed state below.
                SyMessageBoxNew.ShowError("Error: " + exp.Message);
            }

            LoadProgress = LoadProgressType.LoadFailed;
            return await Task.FromResult(false);
        }

        public override void ResetMap()
        {
            webBrowser.Document.InvokeScript("resetMap");
        }

        //called by bingMaps
        public void bBounds_Changed(string str)
        {
            // The string argument is ignored; every call, from the page or from ZoomIn and
            // ZoomOut, raises the same view-change event.
            OnAfterViewChange(this, new EventArgs());
        }

        //called by bingMaps
        public void bPushpin_Clicked(object obj)
        {
            OnSelectionChange(this, new SelectionChangeEventArgs(obj));
        }

        //called by bingMaps
        public void bMapMouseDown(string lat, string lng)
        {
            // Two presses within 300 ms count as a double click, which is raised instead of a
            // second mouse-down. Example: presses at 0 ms and 250 ms give one mouse-down then one
            // double click; presses at 0 ms and 400 ms give two mouse-downs.
            if (_prevMouseDown.ElapsedMilliseconds <= 300)
            {
                // Restarting in both branches means the next press is always timed from this one.
                _prevMouseDown.Restart();

                // Coordinates arrive as strings from script and are parsed with the invariant
                // culture, so "48.25" reads the same under a culture that uses a comma as decimal
                // separator.
                OnSyMapDoubleClick(this, new SyMapMouseEventArgs(double.Parse(lat, CultureInfo.InvariantCulture), double.Parse(lng, CultureInfo.InvariantCulture)));

            }
            else
            {
                _prevMouseDown.Restart();

                OnSyMapMouseDown(this, new SyMapMouseEventArgs(double.Parse(lat, CultureInfo.InvariantCulture), double.Parse(lng, CultureInfo.InvariantCulture)));
            }

        }

        public void bMapMouseDoubleClick(string lat, string lng)
        {
            // Raises the double-click event directly, with no timing check.
            OnSyMapDoubleClick(this, new SyMapMouseEventArgs(double.Parse(lat, CultureInfo.InvariantCulture), double.Parse(lng, CultureInfo.InvariantCulture)));
        }

        //called by bingMaps
        public void bMapMouseMove(string lat, string lng)
        {
            OnSyMapMouseMove(this, new SyMapMouseEventArgs(double.Parse(lat, CultureInfo.InvariantCulture), double.Parse(lng, CultureInfo.InvariantCulture)));
        }

        public override void FocusMap()
        {
            webBrowser.Document.Focus();
        }

        public override bool CheckWithinRegion(double lat, double lon)
        {
            // A null script result is treated as outside the region.
            dynamic areaInside = webBrowser.Document.InvokeScript("checkWithinRegion", new object[] { lat, lon });
            var result = false;
            if (areaInside != null)
            {
                result = (bool)areaInside;
            }
            return result;
        }

        public override MapFrame GetVisibleArea()
        {
            // Calls ToString on the script result, so a null result from the page throws here.
            dynamic str = webBrowser.Document.InvokeScript("getVisibleArea").ToString();
            MapFrame outline = new MapFrame();

            // Pulls every number out of the returned text: optional minus signs, digits, and an
            // optional fractional part. Example: "47.61,-122.35,47.59,-122.31" yields four matches
            // in top, left, bottom, right order.
            MatchCollection item = Regex.Matches(str, @"\-*\d+(?:\.\d+)?");

            //top, left, bottom, right
            //0: top
            //1:left
            //2:bottom
            //3:right
            if (item.Count == 4)
            {
                outline.Tp = double.Parse(item[0].Value, CultureInfo.InvariantCulture);
                outline.Lt = double.Parse(item[1].Value, CultureInfo.InvariantCulture);
                outline.Bm = double.Parse(item[2].Value, CultureInfo.InvariantCulture);
                outline.Rt = double.Parse(item[3].Value, CultureInfo.InvariantCulture);
            }

            return outline;

        }

        public override void GoToOutline(MapFrame outline)
        {
            var adj = SyMapHelper.Adjust(outline, MapType);
            // Arguments are sent in top, left, bottom, right order, the same order GetVisibleArea
            // reads them back.
            webBrowser.Document.InvokeScript("goToOutline", new object[]{adj.xtop, adj.yleft, adj.xbottom, adj.yright});
        }

        public override void GoToOutlineForTracks(MapFrame outline)
        {
            var adj = SyMapHelper.Adjust(outline, MapType);
            webBrowser.Document.InvokeScript("goToOutlineForTracks", new object[] { adj.xtop, adj.yleft, adj.xbottom, adj.yright });
        }

        public override void GoToLatLngAlt(double lat, double lng, double alt)
        {
            webBrowser.Document.InvokeScript("goToLatLngAlt", new object[] { lat, lng, alt });
        }

        public override void GoToLatLng(double lat, double lng)
        {
            // Uses the same script function as GoToLatLngAlt, with the current zoom level in the
            // third slot where that method passes alt.
            webBrowser.Document.InvokeScript("goToLatLngAlt", new object[] { lat, lng, GetZoomLevel() });
        }

        public override double ZoomIn()
        {
            // The script returns the new zoom level, which is parsed and returned after the
            // view-change event is raised.
            var zl = double.Parse(webBrowser.Document.InvokeScript("zoomIn").ToString());
            bBounds_Changed("zoom");
            return zl;
        }

        public override double ZoomOut()
        {
            var zl = double.Parse(webBrowser.Document.InvokeScript("zoomOut").ToString());
            bBounds_Changed("zoom");
            return zl;
        }

        public override double GetZoomLevel()
        {
            return double.Parse(webBrowser.Document.InvokeScript("getZoomLevel").ToString());
        }


        public override object Polyline_Add(SyPolylineOptions plOptions)
        {
            // Waypoints reach the script through a shared buffer: it is cleared, filled one
            // addWayPoints call per point, then consumed by polyline_add. Clearing again
            // afterwards keeps these points out of the next shape built.
            webBrowser.Document.InvokeScript("clearWaypoints");
            foreach (SyLatLng ele in plOptions.WayPoints)
            {
                webBrowser.Document.InvokeScript("addWayPoints", new object[] { ele.Lat, ele.Lng });
            }
            dynamic ret = webBrowser.Document.InvokeScript("polyline_add", new object[] { plOptions.LineForeColor.R, plOptions.LineForeColor.G, plOptions.LineForeColor.B, plOptions.LineOpacity, plOptions.LineWeight, plOptions.Text });
            webBrowser.Document.InvokeScript("clearWaypoints");
            // The script-side object handle is returned as-is so callers can pass it back to the
            // update and delete methods.
            return ret;

        }

        /// <summary>
        /// Replaces the whole path by rebuilding the shared waypoint buffer and then handing the
        /// existing polyline handle to the script.
        /// </summary>
        public override void Polyline_UpdateAllWayPoints(object polyline, List<SyLatLng> wayPoints)
        {
            webBrowser.Document.InvokeScript("clearWaypoints");
            foreach (SyLatLng ele in wayPoints)
            {
                webBrowser.Document.InvokeScript("addWayPoints", new object[] { ele.Lat, ele.Lng });
            }
            webBrowser.Document.InvokeScript("polyline_updateAllWayPoints", new object[] { polyline });
        }

        public override void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint)
        {
            webBrowser.Document.InvokeScript("polyline_updateWithAdditionalWayPoint", new object[] { polyline, waypoint.Lat, waypoint.Lng });
        }

        public override void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint, int max)
        {
            // Forwards max to the script together with the new point.
            webBrowser.Document.InvokeScript("polyline_optimized_updateWithAdditionalWayPoint", new object[] { polyline,  waypoint.Lat, waypoint.Lng, max });
        }

        public override void Polyline_Delete(object polyline)
        {
            webBrowser.Document.InvokeScript("polyline_delete", new object[] { polyline });
        }

        public override void Polyline_UpdateColorOnly(object polyline, Color lineforecolor)
        {
            webBrowser.Document.InvokeScript("polyline_updateColorOnly", new object[] { polyline, lineforecolor.R, lineforecolor.G, lineforecolor.B });
        }

        public override void Polyline_UpdateVisibility(object polyline, bool isVisible)
        {
            webBrowser.Document.InvokeScript("polyline_UpdateVisibility", new object[] { polyline, isVisible });
        }

        public override object Polygon_Add(SyPolygonOptions pgOptions)
        {
            // Clearing first matters because this method does not clear the buffer after
            // polygon_add; every buffer user clears before filling.
            webBrowser.Document.InvokeScript("clearWaypoints");
            foreach (SyLatLng ele in pgOptions.WayPoints)
            {
                webBrowser.Document.InvokeScript("addWayPoints", new object[] { ele.Lat, ele.Lng });
            }
            dynamic ret = webBrowser.Document.InvokeScript("polygon_add", new object[] { pgOptions.LineForeColor.R, pgOptions.LineForeColor.G, pgOptions.LineForeColor.B, pgOptions.LineOpacity, pgOptions.LineWeight, pgOptions.FillForeColor.R, pgOptions.FillForeColor.G, pgOptions.FillForeColor.B, pgOptions.FillOpacity });
            return ret;
        }

        public override void Polygon_UpdateWayPoints(object polygon, List<SyLatLng> wayPoints)
        {
            webBrowser.Document.InvokeScript("clearWaypoints");
            foreach (SyLatLng ele in wayPoints)
            {
                webBrowser.Document.InvokeScript("addWayPoints", new object[] { ele.Lat, ele.Lng });
            }
            webBrowser.Document.InvokeScript("polygon_updateWayPoints", new object[] { polygon });
        }

        public override void Polygon_Delete(object polygon)
        {
            webBrowser.Document.InvokeScript("polygon_delete", new object[] { polygon });
        }

        public override void Polygon_UpdateColorOnly(object o, SyPolygonOptions options)
        {

        }

        public override object GeoCircle_Add(SyCircleOptions cOptions)
        {
            dynamic ret = webBrowser.Document.InvokeScript("circle_add", new object[]
                                                                            {
                                                                               cOptions.Lat, cOptions.Lng,cOptions.Radius,cOptions.LineForeColor.R, cOptions.LineForeColor.G, cOptions.LineForeColor.B,
                                                                               cOptions.LineOpacity, cOptions.LineWeight, cOptions.FillForeColor.R, cOptions.FillForeColor.G, cOptions.FillForeColor.B,
                                                                               cOptions.FillOpacity, cOptions.Text ?? ""
                                                                            }
                                                                        );
            return ret;
        }

        public override void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions)
        {
            webBrowser.Document.InvokeScript("circle_update", new object[]
                                                                            {
                                                                              geoCircle, cOptions.Lat, cOptions.Lng, cOptions.Radius, cOptions.LineForeColor.R, cOptions.LineForeColor.G, cOptions.LineForeColor.B, 
                                                                                cOptions.LineOpacity, cOptions.LineWeight, cOptions.FillForeColor.R, cOptions.FillForeColor.G, cOptions.FillForeColor.B,
                                                                                cOptions.FillOpacity, cOptions.Text
                                                                            }
                                                                        );
        }

        public override void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions)
        {
            webBrowser.Document.InvokeScript("circle_updateRadius", new object[] { geoCircle, cOptions.Lat, cOptions.Lng, cOptions.Radius });
        }

        public override void GeoCircle_Delete(object geoCircle)
        {
            webBrowser.Document.InvokeScript("circle_delete", new object[] { geoCircle });
        }

        public override object Pushpin_Add(SyPushpinOptions pOptions)
        {
            // The icon file name is built as ImageKey, a dash, ColorIndex and ".png"; for example
            // key "car" with color index 3 resolves "car-3.png" through SyMapIcons.
            string imgfilename = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png");

            // The image is opened only to read its pixel size and is disposed when the block ends;
            // Image.FromFile throws if the file is missing.
            using (var img = Image.FromFile(imgfilename))
            {
                var height = img.Size.Height;

                // Keys containing "antenna_black2" report twice the real height; a 32x40 icon is
                // sent as 32 wide and 80 high.
                if (pOptions.ImageKey.Contains("antenna_black2")) height = img.Size.Height * 2;

                // The last argument is an empty string here, where Pushpin_Move sends
                // pOptions.Layer.
                return webBrowser.Document.InvokeScript("pushpin_add", new object[] { pOptions.Lat, pOptions.Lng, pOptions.Title, pOptions.NoteHtml, imgfilename, img.Size.Width, height, pOptions.GoogleStreetViewMe, "" });
            }
        }

        public override void Pushpin_Move(object pushpin, SyPushpinOptions pOptions)
        {
            var imgfilename = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png");

            using (var img = Image.FromFile(imgfilename))
            {
                var height = img.Size.Height;

                if (pOptions.ImageKey.Contains("antenna_black2")) height = img.Size.Height * 2;

                webBrowser.Document.InvokeScript("pushpin_move", new object[] { pushpin, pOptions.Lat, pOptions.Lng, pOptions.Title, pOptions.NoteHtml, imgfilename, img.Size.Width, height, pOptions.GoogleStreetViewMe, pOptions.Layer });
            }
        }

        public override void Pushpin_UpdateNote(object pushpin, string description)
        {
            webBrowser.Document.InvokeScript("pushpin_updatenote", new object[] { pushpin, description });
        }

        public override void Pushpin_UpdateBalloonState(object pushpin, SyBalloonState balloonState)
        {
            // The balloon state is passed to script as its enum member name.
            webBrowser.Document.InvokeScript("pushpin_updateBalloonState", new object[] { pushpin, balloonState.ToString() });
        }

        public override void Pushpin_UpdateImage(object pushpin, SyPushpinOptions pOptions)
        {
            var imgfilename = SyMapIcons.GetImagePath(pOptions.ImageKey + "-" + pOptions.ColorIndex + ".png");

            using (var img = Image.FromFile(imgfilename))
            {
                var height = img.Size.Height;

                if (pOptions.ImageKey.Contains("antenna_black2")) height = img.Size.Height * 2;

                webBrowser.Document.InvokeScript("pushpin_updateImage", new object[] { pushpin, imgfilename, img.Size.Width, height });
            }
        }

        public override bool Pushpin_HasObj(object pushpin, object marker)
        {
            dynamic areaInside = webBrowser.Document.InvokeScript("pushpin_hasObj", new object[] { pushpin, marker });

            // A null script result counts as false.
            return areaInside != null && (bool)areaInside;
        }

        public override bool Pushpin_Delete(object pushpin)
        {
            webBrowser.Document.InvokeScript("pushpin_delete", new object[] { pushpin });

            // Returns true whatever the script does, since its result is not read.
            return true;
        }


        public override Bitmap GetImageShot(ImageShotKind imageShotKind)
        {
            // Server shots are left to the base class; any other kind is rendered from the browser
            // control itself.
            if (imageShotKind == ImageShotKind.Server)
            {
                return base.GetImageShot(imageShotKind);
            }
            // Brings the browser to the front of its sibling controls before it is drawn.
            webBrowser.BringToFront();
            return webBrowser.DrawToImage() as Bitmap;
        }

        /// <summary>
        /// Measures the time since the last mouse-down reported by the page, for double-click
        /// detection.
        /// </summary>
        private Stopwatch _prevMouseDown;

        private void BingMaps_Resize(object sender, EventArgs e)
        {
            // Skips work in the designer and until the page has loaded and contains the map
            // element.
            if (!DesignMode &&
                webBrowser.Document != null &&
                webBrowser.Document.GetElementById("bradaVanBMap") != null)
            {
                // Makes the map element fill the browser without scroll bars, then asks the page
                // to resize the map to it.
                webBrowser.Document.GetElementById("bradaVanBMap").Style = "overflow: hidden; width: 100%; height: 100%;";
                webBrowser.Document.InvokeScript("maxSize");
            }
        }
    }
}
