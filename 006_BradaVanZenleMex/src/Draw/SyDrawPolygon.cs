/*
 * Builds a polygon click by click, starting at a pushpin, with a live preview. Each ProgressDraw
 * click is stored in LstLocations and copied into _pgOptions.WayPoints, padded to at least three
 * points. MouseMove redraws the same list with the pointer added as a provisional vertex. On Bing
 * or Esri maps, a click near the start ends drawing. StopPolygon closes the ring, finalizes the
 * shape and removes the pushpin, and Update and LiveAddorUpdate change the options and redraw
 * through Hide then Show.
 */
using System;
using System.Drawing;

using System.Collections.Generic;


namespace BradaVan.ZenleMex.Draw
{
    class SyDrawPolygon : SyDrawItem
    {
        #region Variable Declaration

        private SyPolygonOptions _pgOptions;
        private SyPolygon _polygon;

        #endregion
        #region Constructor

        public SyDrawPolygon(SyMapControl syMapControl, Color lineColor)
            : base(syMapControl)
        {
            _pgOptions = new SyPolygonOptions()
            {

                WayPoints = new List<SyLatLng>(),
                LineForeColor = lineColor,
                LineWeight = 2,
                LineVisible = true,
                LineOpacity = 1,
                DrawItemType = DrawItemType.Polygon,
                ID = Guid.NewGuid()
            };
            SyMapObjOptions = _pgOptions;
            DrawItemLineForColorWinforms = lineColor;
        }

        #endregion
        #region Member Functions

        /// <summary>
        /// Nothing happens without a pushpin. Returns true only when a click lands within the
        /// tolerance of the start; that click is not added as a vertex, and the shape is not
        /// finalized here.
        /// </summary>
        public override bool ProgressDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.Start ||
               DrawProgressState == DrawProgressStates.InProgress)
            {
                if (Pushpin != null)
                {
                    // The closing test is skipped for the first click and on other map types,
                    // where the shape ends only through EndDraw.
                    if (LstLocations.Count != 0)
                    {
                        if (SyMapControl.CurrentMapType == SyMapType.BingMaps ||
                                SyMapControl.CurrentMapType == SyMapType.EsriMaps)
                        {
                            var dist = SyMapHelper.Distance(e.SyLatLng.Lat, e.SyLatLng.Lng, Pushpin.Options.Lat, Pushpin.Options.Lng);
                            // On Bing the tolerance halves with each zoom level: at zoom 15 a click within 0.15
                            // (Distance units) of the start closes the shape. Esri's zoom level is its scale / 10000,
                            // so there the tolerance grows with it.
                            var dAccu = SyMapControl.CurrentMapType == SyMapType.BingMaps
                                ? 0.15d * Math.Pow(2d, 15d - SyMapControl.GetZoomLevel())
                                : SyMapControl.GetZoomLevel() / 100d;
                            // For example, at Bing zoom 17 the tolerance is 0.15 × 2^-2 = 0.0375,
                            // and at an Esri zoom level of 50 it is 0.5.
                            if (dist < dAccu)
                            {
                                var vArea = SyMapControl.GetVisibleArea();
                                DrawProgressState = DrawProgressStates.Stop;
                                return true;
                            }
                        }
                    }
                    ProgressPolygon(e.SyLatLng);
                }
            }
            return false;
        }

        /// <summary>
        /// Sets InProgress on every click, including the first one made from Start.
        /// </summary>
        private void ProgressPolygon(SyLatLng objLoc)
        {
            DrawProgressState = DrawProgressStates.InProgress;

            LstLocations.Add(objLoc);
            _pgOptions.WayPoints.Clear();
            _pgOptions.WayPoints.AddRange(LstLocations);

            // One stored point becomes three copies of itself, so the count is then 3 and the next
            // check does not fire. Two stored points gain the first as a third, giving a
            // degenerate triangle.
            if (_pgOptions.WayPoints.Count == 1)
            {
                _pgOptions.WayPoints.Add(_pgOptions.WayPoints[0]);
                _pgOptions.WayPoints.Add(_pgOptions.WayPoints[0]);
            }
            if (_pgOptions.WayPoints.Count == 2)
            {
                _pgOptions.WayPoints.Add(_pgOptions.WayPoints[0]);
            }
            if (_polygon == null)
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
            else
                SyMapControl.GeoPolygon_UpdateWayPoints(_polygon);
        }

        /// <summary>
        /// Preview only: LstLocations is not changed, so the pointer vertex is replaced on each
        /// move. With one stored click the pointer is repeated to reach three points; with none,
        /// the list holds only the pointer. This runs whatever the draw state.
        /// </summary>
        public override void MouseMove(SyMapMouseEventArgs e)
        {
            _pgOptions.WayPoints.Clear();
            _pgOptions.WayPoints.AddRange(LstLocations);
            _pgOptions.WayPoints.Add(e.SyLatLng);
            if (_pgOptions.WayPoints.Count == 2)
            {
                _pgOptions.WayPoints.Add(e.SyLatLng);
            }
            if (_polygon == null)
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
            else
                SyMapControl.GeoPolygon_UpdateWayPoints(_polygon);
        }

        public override bool EndDraw(SyMapMouseEventArgs e)
        {
            return StopPolygon();
        }
        /// <summary>
        /// Sets Stop first. With fewer than three clicks, the shape and pushpin are removed and
        /// false is returned.
        /// </summary>
        private bool StopPolygon()
        {
            DrawProgressState = DrawProgressStates.Stop;
            if (LstLocations.Count < 3)
            {
                Delete();
                return false;
            }
            // Appends the first point unless the last already matches it within 1e-06 in both
            // coordinates, so A, B, C becomes A, B, C, A. The closing point is also kept in
            // LstLocations.
            if (!(Math.Abs(LstLocations[LstLocations.Count - 1].Lat - LstLocations[0].Lat) < 1e-06) ||
                !(Math.Abs(LstLocations[LstLocations.Count - 1].Lng - LstLocations[0].Lng) < 1e-06))
                LstLocations.Add(LstLocations[0]);
            _pgOptions.WayPoints.Clear();
            _pgOptions.WayPoints.AddRange(LstLocations);
            // If the polygon was never added, it is created from the full ring. Otherwise it is
            // finalized.
            if (_polygon == null)
            {
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
            }
            else
                SyMapControl.GeoPolygon_Finalize(_polygon);
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }
            FillOutlineAndSetInitPoint(_pgOptions.WayPoints);
            return true;
        }

        #endregion
        #region Update/Delete/Hide/Show

        /// <summary>
        /// The incoming options must be SyPolygonOptions, or an exception is thrown after the base
        /// call has run. The first waypoint, if present, feeds LiveUpdateHelper.
        /// </summary>
        public override void LiveAddorUpdate(SyMapObjOptions syMapObjOptions)
        {
            base.LiveAddorUpdate(syMapObjOptions);
            _pgOptions = syMapObjOptions as SyPolygonOptions;
            if (_pgOptions == null)
            {
                throw new Exception("Cannot convert to SyPolygonOptions");
            }
            FillOutlineAndSetInitPoint(_pgOptions.WayPoints);
            if (_pgOptions.WayPoints.Count > 0)
            {
                var tmp = _pgOptions.WayPoints[0];
                LiveUpdateHelper(tmp.Lat, tmp.Lng,
                    _pgOptions.Name, _pgOptions.Text,
                    0, _pgOptions.LineForeColor);
            }
            Hide();
            Show();
        }

        /// <summary>
        /// Shifts every vertex by the offset between the first waypoint and Latitude/Longitude. A
        /// first point of (5, 5) with a target of (6, 4) moves (7, 8) to (8, 7). An empty list
        /// makes the index read throw.
        /// </summary>
        public override void Update()
        {
            base.Update();
            _pgOptions.Text = DrawItemDescription;
            _pgOptions.LineForeColor = DrawItemLineForColorWinforms;

            var firstLocation = _pgOptions.WayPoints[0];
            var hsTran = Latitude - firstLocation.Lat;
            var vsTran = Longitude - firstLocation.Lng;
            for (var i = 0; i < _pgOptions.WayPoints.Count; i++)
            {
                var location = _pgOptions.WayPoints[i];
                location.Lat = location.Lat + hsTran;
                location.Lng = location.Lng + vsTran;

                _pgOptions.WayPoints[i] = location;
            }

            FillOutlineAndSetInitPoint(_pgOptions.WayPoints);


            Hide();
            Show();
        }

        public override void Delete()
        {
            if (_polygon != null)
            {
                SyMapControl.GeoPolygon_Delete(_polygon);
                _polygon = null;
            }
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }
        }

        /// <summary>
        /// Hide and Show test LstLocations, not _polygon, so Show adds a new polygon each time it
        /// runs. Update and LiveAddorUpdate always call Hide before Show.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            if (LstLocations != null)
            {
                SyMapControl.GeoPolygon_Delete(_polygon);
                _polygon = null;
                ItemVisibility = DrawItemVisibility.Hide;
            }
        }

        public override void Show()
        {
            base.Show();
            if (LstLocations != null)
            {
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
                SyMapControl.GeoPolygon_Finalize(_polygon);
                ItemVisibility = DrawItemVisibility.Show;
            }
        }

        #endregion
    }
}
