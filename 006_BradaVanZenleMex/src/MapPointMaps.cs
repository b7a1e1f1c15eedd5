/*
 * Adapts a pooled MapPoint ActiveX map to the IMaps operations the rest of the program calls,
 * turning latitude and longitude options into MapPoint locations, shapes and pushpins and turning
 * control events back into this class's events. Init must run first: it takes a PooledMap from
 * MapPointMapping, caches its control and active map, and hooks five control events. LoadMap then
 * docks that control inside this one, and DeinitializeMap unhooks the same five events, returns
 * the map to the pool and clears the three cached fields so Init can take a map again. Every
 * drawing, navigation and geocoding method works on the cached _activeMap or _map, so none of them
 * can run before Init or after DeinitializeMap.
 */
extern alias MapPointStub;
using MapPointStub::MapPoint;
using AxMapPoint = MapPointStub::AxMapPoint;
using BradaVan.Common.Visual;
using BradaVan.Global.Tools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace BradaVan.ZenleMex
{
    /// <summary>
    /// This a a control exposed to both vbnet and csharp
    /// To ease working with it, please use the IMaps interface
    /// </summary>
    public partial class MapPointMaps : IMaps
    {
        /// <summary>
        /// Passed as the first argument to Log.WriteException when the mouse-move handler catches
        /// an exception.
        /// </summary>
        private static string ls = "ZenleMex/MapPointMaps";

        #region Members

        /// <summary>
        /// Pooled wrapper that owns the control; it is taken in Init, handed back in
        /// DeinitializeMap, and its symbol lookup and geocoding are used by the pushpin and address
        /// methods.
        /// </summary>
        PooledMap _map;
        /// <summary>
        /// The ActiveX control inside _map; it is added to this control's Controls in LoadMap and
        /// carries the five handlers hooked in Init.
        /// </summary>
        AxMapPoint.AxMappointControl _mapPointControl;
        /// <summary>
        /// The control's ActiveMap, cached in Init; nearly every method reads it without a null
        /// check.
        /// </summary>
        Map _activeMap;

        /// <summary>
        /// Set while the selection handler swaps in a temporary pushpin, so the SelectionChange
        /// events that swap raises are ignored instead of re-entering the handler.
        /// </summary>
        bool _selfChange;

        #endregion

        #region Constructor
        /// <summary>
        /// MapType set here is later passed to SyMapHelper.Adjust by the outline methods.
        /// </summary>
        public MapPointMaps()
        {
            InitializeComponent();
            MapType = SyMapType.MapPointMaps;
        }
        #endregion

        #region MapPoint events

        /// <summary>
        /// Forwards MapPoint's view change unchanged, with this control as sender.
        /// </summary>
        private void m_mapPointControl_AfterViewChange(object sender, EventArgs e)
        {
            OnAfterViewChange(this, e);
        }

        /// <summary>
        /// Raises OnSelectionChange only for pushpins and shapes selected by the user. A pushpin
        /// whose balloon is already displayed stays selected; for anything else the selection is
        /// moved off the clicked object by selecting and then deleting a throwaway pushpin, with
        /// _selfChange guarding that step.
        /// </summary>
        private void m_mapPointControl_SelectionChange(object sender, AxMapPoint._IMappointCtrlEvents_SelectionChangeEvent e)
        {
            if (!_selfChange)
            {
                if (e.pNewSelection is Pushpin || e.pNewSelection is Shape)
                {
                    OnSelectionChange(this, new SelectionChangeEventArgs(e.pNewSelection));

                    #region Handle pushpin

                    var pp = e.pNewSelection as Pushpin;

                    if (pp != null && pp.BalloonState == GeoBalloonState.geoDisplayBalloon)
                    {
                        return;
                    }

                    // Must be set before Select, because selecting tmpPin raises SelectionChange
                    // again and would otherwise repeat this whole block.
                    _selfChange = true;

                    Location tmpLoc = _activeMap.GetLocation(0, 0, 0);
                    var tmpPin = _activeMap.AddPushpin(tmpLoc, "");
                    tmpPin.Select();
                    tmpPin.Delete();

                    _selfChange = false;

                    #endregion

                }
            }
        }

        /// <summary>
        /// Cancels MapPoint's own double-click zoom, then reports a 40-by-40 pixel frame around the
        /// click and the clicked point. Example: a click at (300, 200) converts pixels (280, 180)
        /// into Tp and Lt, pixels (320, 220) into Bm and Rt, and (300, 200) into the double-click
        /// event's coordinates.
        /// </summary>
        private void m_mapPointControl_BeforeDblClick(object sender, AxMapPoint._IMappointCtrlEvents_BeforeDblClickEvent e)
        {
            e.cancel = true;  //prevent zoom on double click
            MapFrame mapFrame = new MapFrame();

            // A double click before Init has no map to convert pixels with, so no events are
            // raised.
            if (_activeMap == null)
            {
                return;
            }

            var pt = _activeMap.XYToLocation(e.x - 20, e.y - 20);

            mapFrame.Tp = pt.Latitude;
            mapFrame.Lt = pt.Longitude;

            pt = _activeMap.XYToLocation(e.x + 20, e.y + 20);

            mapFrame.Rt = pt.Longitude;
            mapFrame.Bm = pt.Latitude;

            OnBeforeDblClick(this, new BeforeDblClickEventArgs(mapFrame));
            pt = _activeMap.XYToLocation(e.x, e.y);
            OnSyMapDoubleClick(this, new SyMapMouseEventArgs(pt.Latitude, pt.Longitude));
        }

        /// <summary>
        /// Exceptions from converting the pointer position are logged rather than thrown, so a bad
        /// conversion never stops mouse handling; a null location, as when the pointer is off the
        /// map, raises nothing.
        /// </summary>
        private void m_mapPointControl_MouseMoveEvent(object sender, AxMapPoint._IMappointCtrlEvents_MouseMoveEvent e)
        {
            try
            {
                if (_activeMap != null)
                {
                    var pt = _activeMap.XYToLocation(e.x, e.y);
                    if (pt != null)
                    {
                        OnSyMapMouseMove(this, new SyMapMouseEventArgs(pt.Latitude, pt.Longitude));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }

        /// <summary>
        /// Raises the mouse-down event only when IsMouseMoveSubscribed is true and a map is
        /// present; clicks that do not convert to a location are dropped.
        /// </summary>
        private void m_mapPointControl_MouseDownEvent(object sender, AxMapPoint._IMappointCtrlEvents_MouseDownEvent e)
        {
            if (IsMouseMoveSubscribed && _activeMap != null)
            {
                var pt = _activeMap.XYToLocation(e.x, e.y);
                if (pt != null)
                {
                    OnSyMapMouseDown(this, new SyMapMouseEventArgs(pt.Latitude, pt.Longitude));
                }
            }
        }

        #endregion

        #region Utils
        /// <summary>
        /// Recovers latitude and longitude of a Location using only the map's Distance measure.
        /// With C as the measured pole-to-pole distance, latitude is 90 minus 180 times the
        /// distance from the north pole over C; longitude comes from the spherical law of cosines
        /// using the distance from the point on the same latitude at longitude 0. Example: a point
        /// at (0, 45) is C/2 from the pole, giving latitude 0, and C/4 from (0, 0), giving an angle
        /// of pi/4 and longitude acos(0.707) = 45.
        /// </summary>
        internal void CalcPos(Map objMap, Location locX, ref double dblLat, ref double dblLon)
        {
            Location locNorthPole = objMap.GetLocation(90, 0, 0.1); //north pole
            Location locOrigin = objMap.GetLocation(0, -90, 0.1); //some origin
            double dblEarthCircumference = objMap.Distance(locNorthPole, objMap.GetLocation(-90, 0, 0.1)); //earth circumfrence
            double dblOrigDistX2 = dblEarthCircumference / 2; //distance between poles
            double dblPI = 3.14159265358979;
            dblLat = (90 - 180 * objMap.Distance(locNorthPole, locX) / dblEarthCircumference); // calc latitude
            double dblDistX = objMap.Distance(objMap.GetLocation(dblLat, 0, 0.1), locX); // calculate distance of x from latitude found
            double dblLatr = (dblLat / 180) * dblPI; //convert latitude to radians
            // The arc angle is dblDistX times pi over C in radians; subtracting sin squared and
            // dividing by cos squared of the latitude isolates the cosine of the longitude
            // difference, which acos then turns into degrees between 0 and 180.
            dblLon = 180 * Math.Acos((Math.Cos(dblDistX * 2 * dblPI / (2 * dblEarthCircumference)) - Math.Sin(dblLatr) * Math.Sin(dblLatr)) / (Math.Cos(dblLatr) * Math.Cos(dblLatr))) / dblPI; //estimate the longitude 
            // acos alone cannot give the sign, so a point closer than a quarter great circle (C/2)
            // to (0, -90) is placed in the western half with a negative longitude; (0, 45) lies
            // 3C/4 from it and stays positive.
            if (objMap.Distance(locOrigin, locX) < dblOrigDistX2) //determine if longitude is negative
                dblLon = -dblLon;
        }
        #endregion

        #region IMaps
        /// <summary>
        /// Does nothing while a map is already held, so repeated calls neither take a second pooled
        /// map nor hook the handlers twice.
        /// </summary>
        public override void Init()
        {
            if (_map == null)
            {
                _map = MapPointMapping.GetMap();
                // IsNew is cleared right after the load is counted, so a pooled map counts as
                // loaded once no matter how many controls later borrow it.
                if (_map.IsNew)
                {
                    OnSyMapLoadCount();
                    _map.IsNew = false;
                }

                _mapPointControl = _map.MapPointControl;
                _activeMap = _mapPointControl.ActiveMap;
                _mapPointControl.AfterViewChange += m_mapPointControl_AfterViewChange;
                _mapPointControl.SelectionChange += m_mapPointControl_SelectionChange;
                _mapPointControl.BeforeDblClick += m_mapPointControl_BeforeDblClick;
                _mapPointControl.MouseDownEvent += m_mapPointControl_MouseDownEvent;
                _mapPointControl.MouseMoveEvent += m_mapPointControl_MouseMoveEvent;

            }
        }

        /// <summary>
        /// Fails when Init has not supplied a control. On success the shared control is moved into
        /// this control and filled over it; any exception is shown to the user and the load is
        /// marked failed.
        /// </summary>
        public async override Task<bool> LoadMap()
        {
            try
            {
                LoadProgress = LoadProgressType.LoadInProgress;

                if (_mapPointControl == null)
                {
                    LoadProgress = LoadProgressType.LoadFailed;
                    return false;
                }

                Controls.Add(_mapPointControl);
                _mapPointControl.Dock = DockStyle.Fill;
                _mapPointControl.BringToFront();

                LoadProgress = LoadProgressType.LoadSuccessful;
                return true;
            }
            catch (Exception ex)
            {
                SyMessageBoxNew.ShowError("Error: " + ex.Message);
            }

            LoadProgress = LoadProgressType.LoadFailed;
            return await Task.FromResult(false);
        }

        /// <summary>
        /// Deletes every shape on the active map, leaving pushpins alone, then frames the box
        /// between latitudes 24 and 54 and longitudes -80 and -120.
        /// </summary>
        public override void ResetMap()
        {
            if (_activeMap == null)
            {
                return;
            }

            foreach (Shape sh in _activeMap.Shapes)
            {
                sh.Delete();
            }

            var locs = new Location[4];
            
            locs[0] = _activeMap.GetLocation(54, -80, 0.1);
            locs[1] = _activeMap.GetLocation(24, -80, 0.1);
            locs[2] = _activeMap.GetLocation(24, -120, 0.1);
            locs[3] = _activeMap.GetLocation(54, -120, 0.1);

            _activeMap.Union(locs).GoTo();
        }

        /// <summary>
        /// The five removals must match the additions in Init exactly, since the pooled control is
        /// reused and leftover handlers would keep calling this instance.
        /// </summary>
        public override void DeinitializeMap()
        {
            if (_map != null)
            {
                if (_activeMap != null)
                {
                    _activeMap.Saved = true;   //stops map saving dialog from popping up at any point of time
                }

                _mapPointControl.AfterViewChange -= m_mapPointControl_AfterViewChange;
                _mapPointControl.SelectionChange -= m_mapPointControl_SelectionChange;
                _mapPointControl.BeforeDblClick -= m_mapPointControl_BeforeDblClick;
                _mapPointControl.MouseDownEvent -= m_mapPointControl_MouseDownEvent;
                _mapPointControl.MouseMoveEvent -= m_mapPointControl_MouseMoveEvent;
                // After the map goes back to the pool, the fields are cleared so later calls can
                // no longer touch a control that another owner may now hold.
                MapPointMapping.ReturnMap(_map);

                _map = null;
                _mapPointControl = null;
                _activeMap = null;
            }
        }

        public override void FocusMap()
        {
            _mapPointControl?.Focus();
        }

        /// <summary>
        /// Tests against an inner box from one fifth to four fifths of the map's pixel size, not
        /// the whole view, and uses strict comparisons so points on its edges count as outside. For
        /// a 500-by-400 map the box runs from about pixel (100, 80) to about (399, 318).
        /// </summary>
        public override bool CheckWithinRegion(double lat, double lon)
        {
            var mp = new MapFrame();
            Location pt = _activeMap.XYToLocation(_activeMap.Width / 5, (_activeMap.Height / 5));

            Location pt1 = _activeMap.XYToLocation(4 * (_activeMap.Width - 1) / 5, 4 * (_activeMap.Height - 2) / 5);

            // If only one corner converts, both corners take it; the box then has no area and no
            // point can lie inside.
            if (pt == null)
            {
                pt = pt1;
            }

            if (pt1 == null)
            {
                pt1 = pt;
            }

            // Reached only when neither corner converts; both corners fall back to latitude 80,
            // longitude -100.
            if (pt == null && pt1 == null)
            {
                pt = _activeMap.GetLocation(80, -100, 1);
                pt1 = pt;
            }

            mp.Tp = pt.Latitude;
            mp.Lt = pt.Longitude;

            mp.Bm = pt1.Latitude;
            mp.Rt = pt1.Longitude;

            if (lat < mp.Tp && lat > mp.Bm && lon > mp.Lt && lon < mp.Rt)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts the top-left pixel and the bottom-right pixel (Width - 1, Height - 1) into a
        /// frame, with the same single-corner and fixed-point fallbacks as CheckWithinRegion.
        /// </summary>
        public override MapFrame GetVisibleArea()
        {
            var mp = new MapFrame();
            Location pt = _activeMap.XYToLocation(0, 0);

            Location pt1 = _activeMap.XYToLocation(_activeMap.Width - 1, _activeMap.Height - 1);

            if (pt == null)
            {
                pt = pt1;
            }

            if (pt1 == null)
            {
                pt1 = pt;
            }

            if (pt == null && pt1 == null)
            {
                pt = _activeMap.GetLocation(80, -100, 1);
                pt1 = pt;
            }

            mp.Tp = pt.Latitude;
            mp.Lt = pt.Longitude;

            mp.Bm = pt1.Latitude;
            mp.Rt = pt1.Longitude;
            return mp;
        }

        /// <summary>
        /// The outline is first passed through SyMapHelper.Adjust for this map type; its xtop and
        /// xbottom values are used as latitudes and yleft and yright as longitudes for the four
        /// corners whose union the map then shows.
        /// </summary>
        public override void GoToOutline(MapFrame outline)
        {
            var adjustedFrame = SyMapHelper.Adjust(outline, MapType);
            var locs = new Location[4];
            locs[0] = _activeMap.GetLocation(adjustedFrame.xtop, adjustedFrame.yleft, 0.1);
            locs[1] = _activeMap.GetLocation(adjustedFrame.xbottom, adjustedFrame.yleft, 0.1);
            locs[2] = _activeMap.GetLocation(adjustedFrame.xbottom, adjustedFrame.yright, 0.1);
            locs[3] = _activeMap.GetLocation(adjustedFrame.xtop, adjustedFrame.yright, 0.1);
            _activeMap.Union(locs).GoTo();
        }

        /// <summary>
        /// Moves only when Equals reports that the wanted area differs from the visible one. The
        /// altitude is saved first and restored if framing the tracks brought the view lower, so
        /// this can zoom out but never ends closer in than before.
        /// </summary>
        public override void GoToOutlineForTracks(MapFrame sumArea)
        {
            var cur = GetVisibleArea();
            if (!sumArea.Equals(cur))
            {
                var alt = _mapPointControl.ActiveMap.Altitude;
                var outline = sumArea;
                var locs = new Location[4];
                var adjustedFrame = SyMapHelper.Adjust(outline, MapType);
                locs[0] = _activeMap.GetLocation(adjustedFrame.xtop, adjustedFrame.yleft, 0.1);
                locs[1] = _activeMap.GetLocation(adjustedFrame.xbottom, adjustedFrame.yleft, 0.1);
                locs[2] = _activeMap.GetLocation(adjustedFrame.xbottom, adjustedFrame.yright, 0.1);
                locs[3] = _activeMap.GetLocation(adjustedFrame.xtop, adjustedFrame.yright, 0.1);
                _activeMap.Union(locs).GoTo();
                if (alt > _mapPointControl.ActiveMap.Altitude)
                {
                    _mapPointControl.ActiveMap.Altitude = alt;
                }
            }
        }


        /// <summary>
        /// The third argument of GetLocation is the altitude the view is moved to.
        /// </summary>
        public override void GoToLatLngAlt(double lat, double lng, double alt)
        {
            _activeMap.GetLocation(lat, lng, alt).GoTo();
        }

        /// <summary>
        /// Keeps the current altitude by passing GetZoomLevel as the altitude.
        /// </summary>
        public override void GoToLatLng(double lat, double lng)
        {
            _activeMap.GetLocation(lat, lng, GetZoomLevel()).GoTo();
        }

        /// <summary>
        /// Returns the altitude after zooming, read back from the map.
        /// </summary>
        public override double ZoomIn()
        {
            _activeMap.ZoomIn();
            return _activeMap.Altitude;
        }

        public override double ZoomOut()
        {
            _activeMap.ZoomOut();
            return _activeMap.Altitude;
        }

        public override double GetZoomLevel()
        {
            return _activeMap.Altitude;
        }

        #endregion

        #region Arrow

        /// <summary>
        /// Builds an open polyline through the waypoints in order, with an arrowhead at the last
        /// point and the shape placed in front of roads. The MapPoint Shape itself is returned and
        /// is what Arrow_Delete expects back.
        /// </summary>
        public override object Arrow_Add(SyArrowOptions aOptions)
        {
            var aLocs = new Location[aOptions.WayPoints.Count];
            int i = -1;
            foreach (var way in aOptions.WayPoints)
            {
                i++;
                aLocs[i] = _activeMap.GetLocation(way.Lat, way.Lng, 0.1);
            }

            var psh = _activeMap.Shapes.AddPolyline(aLocs);
            psh.Line.ForeColor = ColorTranslator.ToOle(aOptions.LineForeColor);
            psh.Line.Weight = aOptions.LineWeight;
            psh.Line.EndArrowhead = true;
            psh.Line.Visible = aOptions.LineVisible;

            psh.ZOrder(GeoZOrderCmd.geoBringInFrontOfRoads);

            psh.Fill.Visible = aOptions.FillVisible;
            psh.Fill.ForeColor = ColorTranslator.ToOle(aOptions.FillForeColor);

            return psh;
        }
        
        public override void Arrow_Delete(object arrow)
        {
            (arrow as Shape).Delete();
        }

        #endregion

        #region GeoCircle

        /// <summary>
        /// Draws a radius shape whose width and height are both twice cOptions.Radius, floored at
        /// 0.001. Example: a radius of 0.0002 gives 0.0004, which is raised to 0.001; a zero or
        /// negative radius also yields 0.001.
        /// </summary>
        public override object GeoCircle_Add(SyCircleOptions cOptions)
        {
            var dia = 2 * cOptions.Radius;
            if (dia < 0.001d)
            {
                dia = 0.001d;
            }

            var addObj = _activeMap.Shapes.AddShape(GeoAutoShapeType.geoShapeRadius, _activeMap.GetLocation(cOptions.Lat, cOptions.Lng, 0.1), dia, dia);

            addObj.Fill.ForeColor = ColorTranslator.ToOle(cOptions.FillForeColor);
            addObj.Fill.Visible = cOptions.FillVisible;
            addObj.SizeVisible = false;
            addObj.Text = cOptions.Text;
            addObj.Line.Weight = cOptions.LineWeight;
            addObj.Line.ForeColor = ColorTranslator.ToOle(cOptions.LineForeColor);
            addObj.Line.Visible = cOptions.LineVisible;

            // A negative ZIndex sends the circle behind roads; any other value brings it to the
            // front and selects it, which also raises SelectionChange.
            if (cOptions.ZIndex < 0)
            {
                addObj.ZOrder(GeoZOrderCmd.geoSendBehindRoads);
            }
            else
            {
                addObj.ZOrder(GeoZOrderCmd.geoBringToFront);
                addObj.Select();
            }
            return addObj;
        }

        /// <summary>
        /// The handle must be the Shape returned by GeoCircle_Add. Only Width is set from the
        /// radius, without the 0.001 floor applied on creation.
        /// </summary>
        public override void GeoCircle_Update(object geoCircle, SyCircleOptions cOptions)
        {
            (geoCircle as Shape).Location = _activeMap.GetLocation(cOptions.Lat, cOptions.Lng, 0.1);
            (geoCircle as Shape).Width = 2 * cOptions.Radius;

            var p = geoCircle as Shape;
            p.Fill.ForeColor = ColorTranslator.ToOle(cOptions.FillForeColor);
            p.Fill.Visible = cOptions.FillVisible;
            p.SizeVisible = false;
            p.Text = cOptions.Text;
            p.Line.Weight = cOptions.LineWeight;
            p.Line.ForeColor = ColorTranslator.ToOle(cOptions.LineForeColor);
            p.Line.Visible = cOptions.LineVisible;
        }

        public override void GeoCircle_UpdateRadius(object geoCircle, SyCircleOptions cOptions)
        {
            (geoCircle as Shape).Width = 2 * cOptions.Radius;
        }

        public override void GeoCircle_Delete(object geoCircle)
        {
            (geoCircle as Shape).Delete();
        }
        #endregion

        #region Polyline

        /// <summary>
        /// Unlike the other shapes, the polyline is returned wrapped in a MapPointShapeObj that
        /// keeps its Location array, so later appends can copy the stored vertices instead of
        /// reading them back from MapPoint.
        /// </summary>
        public override object Polyline_Add(SyPolylineOptions pOptions)
        {
            var locs = new Location[pOptions.WayPoints.Count];
            for (int i = 0; i < pOptions.WayPoints.Count; i++)
            {
                locs[i] = _activeMap.GetLocation(pOptions.WayPoints[i].Lat, pOptions.WayPoints[i].Lng, 0.1);
            }

            var psh = _activeMap.Shapes.AddPolyline(locs);
            psh.Line.ForeColor = ColorTranslator.ToOle(pOptions.LineForeColor);
            psh.Line.Weight = pOptions.LineWeight;
            psh.Line.EndArrowhead = false;
            psh.Text = pOptions.Text;
            psh.Line.Visible = pOptions.LineVisible;
            psh.ZOrder(GeoZOrderCmd.geoBringToFront);
            psh.Fill.Visible = false;

            // Overrides the false EndArrowhead set above: EndArrow and BeginEndArrow put an
            // arrowhead on the last point, BeginArrow and BeginEndArrow on the first.
            psh.Line.EndArrowhead = pOptions.EndType == SyPolylineEndType.EndArrow || pOptions.EndType == SyPolylineEndType.BeginEndArrow;
            psh.Line.BeginArrowhead = pOptions.EndType == SyPolylineEndType.BeginArrow || pOptions.EndType == SyPolylineEndType.BeginEndArrow;

            var polylineObj = new MapPointShapeObj(psh, locs);
            return polylineObj;
        }

        /// <summary>
        /// Shape and cached Vertices get the same new array, keeping the two in step for later
        /// appends.
        /// </summary>
        public override void Polyline_UpdateAllWayPoints(object polyline, List<SyLatLng> wayPoints)
        {
            var polylineObj = polyline as MapPointShapeObj;
            var locs = new Location[wayPoints.Count];
            int i = -1;
            foreach (var way in wayPoints)
            {
                i++;
                locs[i] = _activeMap.GetLocation(way.Lat, way.Lng, 0.1);
            }

            polylineObj.ShapeObj.Vertices = locs;
            polylineObj.Vertices = locs;
        }

        /// <summary>
        /// Copies the n cached vertices into an array of n + 1, puts the new point last, and stores
        /// it on both the shape and the cache.
        /// </summary>
        public override void Polyline_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint)
        {
            var polylineObj = polyline as MapPointShapeObj;
            var locs = new Location[polylineObj.Vertices.Length + 1];
            Array.Copy(polylineObj.Vertices, locs, polylineObj.Vertices.Length);
            locs[locs.Length - 1] = _activeMap.GetLocation(waypoint.Lat, waypoint.Lng, 0.1);
            polylineObj.ShapeObj.Vertices = locs;
            polylineObj.Vertices = locs;
        }

        /// <summary>
        /// Keeps a sliding window of recent points. While the count is at most max, each call
        /// appends one; once it is max + 1, each call shifts points 1 to max down by one and puts
        /// the new point last, dropping the oldest. Example with max 3: lengths go 3 to 4, then
        /// stay 4 as [a, b, c, d] becomes [b, c, d, e].
        /// </summary>
        public override void Polyline_Optimized_UpdateWithAdditionalWayPoint(object polyline, SyLatLng waypoint, int max)
        {
            var polylineObj = polyline as MapPointShapeObj;

            if (polylineObj.Vertices.Length > max)
            {
                var locs = new Location[polylineObj.Vertices.Length];
                Array.Copy(polylineObj.Vertices, 1, locs, 0, max);
                locs[locs.Length - 1] = _activeMap.GetLocation(waypoint.Lat, waypoint.Lng, 0.1);
                polylineObj.ShapeObj.Vertices = locs;
                polylineObj.Vertices = locs;
            }
            else
            {
                var locs = new Location[polylineObj.Vertices.Length + 1];
                Array.Copy(polylineObj.Vertices, locs, polylineObj.Vertices.Length);
                locs[locs.Length - 1] = _activeMap.GetLocation(waypoint.Lat, waypoint.Lng, 0.1);
                polylineObj.ShapeObj.Vertices = locs;
                polylineObj.Vertices = locs;
            }
        }

        /// <summary>
        /// Clearing the cached vertices after deleting the shape means a later append on this
        /// handle fails instead of redrawing a deleted shape.
        /// </summary>
        public override void Polyline_Delete(object polyline)
        {
            var polylineObj = polyline as MapPointShapeObj;
            polylineObj.ShapeObj.Delete();
            polylineObj.Vertices = null;
        }

        /// <summary>
        /// Changes only the line colour; fill, weight and vertices stay as they are.
        /// </summary>
        public override void Polyline_UpdateColorOnly(object polyline, Color lineforecolor)
        {
            var p = polyline as MapPointShapeObj;
            p.ShapeObj.Line.ForeColor = ColorTranslator.ToOle(lineforecolor);
        }

        public override void Polyline_UpdateVisibility(object polyline, bool isVisible)
        {
            var p = polyline as MapPointShapeObj;
            p.ShapeObj.Line.Visible = isVisible;
        }

        #endregion

        #region Polygon

        /// <summary>
        /// Returns the bare Shape, not a MapPointShapeObj, so polygon handles must not be passed to
        /// the Polyline methods or the other way round.
        /// </summary>
        public override object Polygon_Add(SyPolygonOptions pgOptions)
        {
            var locs = new Location[pgOptions.WayPoints.Count];
            int i = -1;
            foreach (var way in pgOptions.WayPoints)
            {
                i++;
                locs[i] = _activeMap.GetLocation(way.Lat, way.Lng, 0.1);
            }

            var psh = _activeMap.Shapes.AddPolyline(locs);  //added as polyline to prevent transparency issue of MP control
            psh.Line.ForeColor = ColorTranslator.ToOle(pgOptions.LineForeColor);
            psh.Line.Weight = pgOptions.LineWeight;
            psh.Line.EndArrowhead = false;
            psh.Line.Visible = pgOptions.LineVisible;

            // A fill opacity of 0.2 or less hides the fill and brings the outline to the front;
            // above that the fill follows FillVisible and the shape goes behind roads so it does
            // not cover them.
            if (pgOptions.FillOpacity <= 0.2)
            {
                psh.Fill.Visible = false;
                psh.ZOrder(GeoZOrderCmd.geoBringToFront);
            }
            else
            {
                psh.Fill.Visible = pgOptions.FillVisible;
                psh.ZOrder(GeoZOrderCmd.geoSendBehindRoads);
            }

            psh.Fill.ForeColor = ColorTranslator.ToOle(pgOptions.FillForeColor);
            return psh;
        }

        /// <summary>
        /// Replaces all vertices at once; unlike polylines, polygons keep no cached copy.
        /// </summary>
        public override void Polygon_UpdateWayPoints(object polygon, List<SyLatLng> wayPoints)
        {
            var polyObj = polygon as Shape;
            var locs = new Location[wayPoints.Count];
            int i = -1;
            foreach (var way in wayPoints)
            {
                i++;
                locs[i] = _activeMap.GetLocation(way.Lat, way.Lng, 0.1);
            }

            polyObj.Vertices = locs;
        }

        /// <summary>
        /// The direct cast throws for a non-Shape handle, while a null handle passes through and
        /// nothing is deleted.
        /// </summary>
        public override void Polygon_Delete(object polygon)
        {
            var sh = (Shape)polygon;
            sh?.Delete();
        }

        /// <summary>
        /// Line and fill both take options.LineForeColor; FillForeColor is not read here. A handle
        /// that is not a Shape is ignored.
        /// </summary>
        public override void Polygon_UpdateColorOnly(object polygon, SyPolygonOptions options)
        {
            var sh = polygon as Shape;
            if (sh != null)
            {
                sh.Line.ForeColor = sh.Fill.ForeColor = ColorTranslator.ToOle(options.LineForeColor);
            }
        }

        #endregion

        #region Pushpin

        /// <summary>
        /// Cuts a note at its 32nd newline character: counting reaches 32 on that character, the
        /// string is cut at its index, and "and more.." is appended after a blank line. Example: a
        /// 40-line note keeps its first 32 lines. Null or empty becomes an empty string; notes with
        /// 31 or fewer newlines come back unchanged.
        /// </summary>
        private string GetNoteThatCanFit(string note)
        {
            if(string.IsNullOrEmpty(note))
            {
                return "";
            }

            int i = 0;
            int newlinecounter = 0;

            foreach (var ch in note)
            {
                if (ch == '\n')
                {
                    newlinecounter++;
                }

                if (newlinecounter > 31)
                {
                    note = note.Remove(i);
                    note += "\r\n\r\nand more..";

                    return note;
                }
                i++;
            }

            return note;
        }

        /// <summary>
        /// The symbol is looked up in the pooled map by ImageKey, a hyphen and ColorIndex, so
        /// ImageKey "A" with ColorIndex 2 gives "A-2". The balloon state is converted by numeric
        /// value, so it is applied only when SetBalloonState is true.
        /// </summary>
        public override object Pushpin_Add(SyPushpinOptions pOptions)
        {
            var loc = _activeMap.GetLocation(pOptions.Lat, pOptions.Lng, 0.1);
            var pushpin = _activeMap.AddPushpin(loc, pOptions.Title);

            pushpin.Symbol = _map.GetSymbolID(pOptions.ImageKey + "-" + pOptions.ColorIndex.ToString());
            pushpin.Note = GetNoteThatCanFit(pOptions.Note);

            if (pOptions.SetBalloonState)
            {
                pushpin.BalloonState = (GeoBalloonState)pOptions.BalloonState;
            }
            
            return pushpin;
        }

        /// <summary>
        /// Replaces location, symbol and note every time, but keeps the old name when Title is null
        /// or empty.
        /// </summary>
        public override void Pushpin_Move(object marker, SyPushpinOptions pOptions)
        {
            var loc = _activeMap.GetLocation(pOptions.Lat, pOptions.Lng, 0.1);
            var p = marker as Pushpin;
            p.Location = loc;
            p.Symbol = _map.GetSymbolID(pOptions.ImageKey + "-" + pOptions.ColorIndex.ToString());
            p.Note = GetNoteThatCanFit(pOptions.Note);

            if (!string.IsNullOrEmpty(pOptions.Title))
            {
                p.Name = pOptions.Title;
            }

            if (pOptions.SetBalloonState)
            {
                p.BalloonState = (GeoBalloonState)pOptions.BalloonState;
            }
        }

        public override void Pushpin_UpdateNote(object marker, string note)
        {
            (marker as Pushpin).Note = GetNoteThatCanFit(note);
        }

        /// <summary>
        /// A ZIndex of -1 changes nothing; otherwise the symbol is replaced and the pushpin
        /// selected.
        /// </summary>
        public override void Pushpin_UpdateImage(object marker, SyPushpinOptions pOptions)
        {
            if (pOptions.ZIndex == -1)
            {
                //Not supported in MapPoint. Index is set at the time of insert.
                return;
            }

            (marker as Pushpin).Symbol = _map.GetSymbolID(pOptions.ImageKey + "-" + pOptions.ColorIndex.ToString());
            (marker as Pushpin).Select();
        }

        /// <summary>
        /// A null marker is skipped; a marker that is not a Pushpin makes the as-cast yield null
        /// and the assignment throw.
        /// </summary>
        public override void Pushpin_UpdateBalloonState(object marker, SyBalloonState balloonState)
        {
            if (marker != null)
            {
                (marker as Pushpin).BalloonState = (GeoBalloonState)balloonState;
            }
        }

        /// <summary>
        /// Compares the two handles as object references, so only the same pushpin object matches.
        /// </summary>
        public override bool Pushpin_HasObj(object pushpin, object marker)
        {
            if (pushpin == marker)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false for null or for a handle that is not a Pushpin, and true only after a
        /// pushpin was deleted.
        /// </summary>
        public override bool Pushpin_Delete(object marker)
        {
            if (marker == null)
            {
                return false;
            }

            var obj = marker as Pushpin;
            if (obj != null)
            {
                obj.Delete();
            }
            else
            {
                return false;
            }

            return true;
        }


        #endregion

        #region Address, geo coordinates

        #region Minbar Geo Coding feature Usage
        /// <summary>
        /// House number and street are joined with a space into one line, while city, state, zip
        /// code and country are passed separately. The first result is treated as the best match,
        /// and null comes back when there are none.
        /// </summary>
        public override SyGeoAddress GetTopLocationFromAddress(SyAddress syAddress)
        {
            var addresses = _map.GetGeoAddressFromAddress(syAddress.HouseNo + " "
                + syAddress.Street, syAddress.City, syAddress.State, syAddress.ZipCode, syAddress.Country);
            if (addresses.Length > 0)
            {
                return addresses[0];
            }

            return null;
        }

        /// <summary>
        /// Same choice of first result as the structured overload, for a free-text address.
        /// </summary>
        public override SyGeoAddress GetTopLocationFromAddress(string address)
        {
            var addresses = _map.GetGeoAddressFromAddress(address);

            if (addresses.Length > 0)
            {
                return addresses[0];
            }

            return null;
        }

        /// <summary>
        /// Returns every match, in the order the pooled map gave them; an empty result gives an
        /// empty list.
        /// </summary>
        public override List<SyGeoAddress> GetLocationsFromAddress(SyAddress syAddress)
        {
            return new List<SyGeoAddress>(_map.GetGeoAddressFromAddress(syAddress.HouseNo + " "
                + syAddress.Street, syAddress.City, syAddress.State, syAddress.ZipCode, syAddress.Country));
        }

        public override List<SyGeoAddress> GetLocationsFromAddress(string address)
        {
            return new List<SyGeoAddress>(_map.GetGeoAddressFromAddress(address));
        }

        /// <summary>
        /// Goes to the best match with an altitude of 0; an address with no match leaves the view
        /// where it was.
        /// </summary>
        public override void GoToAddress(SyAddress syAddress)
        {
            var addr = GetTopLocationFromAddress(syAddress);
            if (addr != null)
            {
                _activeMap.GetLocation(addr.Latitude, addr.Longitude, 0).GoTo();
            }
        }

        #endregion

        #endregion

        #region Image Specific

        /// <summary>
        /// Copies the map through the clipboard and returns the first data that offers the Bitmap
        /// format. The finally block puts back the previous clipboard contents even when a bitmap
        /// is returned, and only when no bitmap format is found is the control drawn straight to an
        /// image.
        /// </summary>
        public override Bitmap GetImageShot(ImageShotKind imageShotKind)
        {
            object old = Clipboard.GetDataObject();
            try
            {
                _activeMap.CopyMap();
                var dataObject = Clipboard.GetDataObject();
                foreach (var format in dataObject.GetFormats())
                {
                    if (format.EndsWith(System.Windows.Forms.DataFormats.Bitmap))
                    {
                        return dataObject.GetData(System.Windows.Forms.DataFormats.Bitmap) as Bitmap;
                    }
                }
            }
            finally
            {
                Clipboard.SetDataObject(old);
            }

            return _mapPointControl.DrawToImage() as Bitmap;
        }

        #endregion

        #region Saving Map Progress

        /// <summary>
        /// Does nothing when no control is held, that is before Init or after DeinitializeMap.
        /// </summary>
        public void SaveAsPtm(string filepath)
        {
            _mapPointControl?.SaveMapAs(filepath);
        }

        #endregion
    }
}
