/*
 * Draws a straight two-point line on the map, from the pushpin anchor to the pointer, through the
 * map control's polyline calls. ProgressDraw keeps _plOptions.WayPoints at exactly the anchor plus
 * the latest pointer position, and it either creates the polyline or moves the line's end. EndDraw
 * rebuilds the same pair, finalizes the shape, removes the pushpin and records the outline.
 * Update, LiveAddorUpdate, Hide and Show edit the shared options and redraw by deleting and
 * re-adding the map polyline, so _polyline is null whenever the line is off the map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BradaVan.ZenleMex.Draw
{
    internal class SyDrawLine : SyDrawItem
    {
        #region Variable Declaration

        /// <summary>
        /// Also exposed to the base class as SyMapObjOptions, so waypoint edits here change what
        /// every later add or redraw uses.
        /// </summary>
        private SyPolylineOptions _plOptions;
        /// <summary>
        /// Null while nothing is on the map; Hide, Show and Delete rely on this to know whether a
        /// polyline exists.
        /// </summary>
        private SyPolyline _polyline;

        #endregion
        #region Constructor

        public SyDrawLine(SyMapControl syMapControl, Color lineColor, SyPolylineEndType endType)
            : base(syMapControl)
        {
            _plOptions = new SyPolylineOptions()
            {
                WayPoints = new List<SyLatLng>(),
                LineForeColor = lineColor,
                LineWeight = 2,
                LineVisible = true,
                LineOpacity = 1,
                DrawItemType = DrawItemType.Line,
                EndType = endType,
                ID = Guid.NewGuid()

            };
            SyMapObjOptions = _plOptions;
            DrawItemLineForColorWinforms = lineColor;
        }

        #endregion
        #region Member Functions

        /// <summary>
        /// Acts only in the Start or InProgress states, so moves after EndDraw are ignored. Returns
        /// false in every case; EndDraw returns true.
        /// </summary>
        public override bool ProgressDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.Start ||
               DrawProgressState == DrawProgressStates.InProgress)
            {
                ProgressLine(e.SyLatLng);

                DrawProgressState = DrawProgressStates.InProgress;
            }
            return false;
        }

        private void ProgressLine(SyLatLng currentLoc)
        {
            // The pushpin must already exist, because its position is read as the fixed start at
            // index 0.
            if (_polyline == null)
            {
                _plOptions.WayPoints.Clear();
                _plOptions.WayPoints.Add(new SyLatLng(Pushpin.Options.Lat, Pushpin.Options.Lng));
                _plOptions.WayPoints.Add(currentLoc);
                _polyline = SyMapControl.GeoPolyline_Add(_plOptions);
            }
            else
            {
                // Replaces the old end so the list stays at two entries. For example, anchor A
                // with end B becomes A, C after a move to C.
                if (_plOptions.WayPoints.Count > 1)
                    _plOptions.WayPoints.RemoveAt(1);
                _plOptions.WayPoints.Add(currentLoc);
                SyMapControl.GeoPolyline_UpdateAllWayPoints(_polyline, _plOptions.WayPoints);
            }
        }

        /// <summary>
        /// Finishes only from InProgress, so a press and release with no move leaves the state
        /// unchanged but still returns true.
        /// </summary>
        public override bool EndDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.InProgress)
            {
                EndLine(e.SyLatLng);
                DrawProgressState = DrawProgressStates.Stop;
            }
            return true;
        }

        private void EndLine(SyLatLng currentLoc)
        {
            _plOptions.WayPoints.Clear();
            _plOptions.WayPoints.Add(new SyLatLng(Pushpin.Options.Lat, Pushpin.Options.Lng));
            _plOptions.WayPoints.Add(currentLoc);

            // If no move ever created the polyline, it is added here. Otherwise the existing one
            // is finalized.
            if (_polyline == null)
                _polyline = SyMapControl.GeoPolyline_Add(_plOptions);
            else
                SyMapControl.GeoPolyline_Finalize(_polyline);
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }

            FillOutlineAndSetInitPoint(_plOptions.WayPoints);
        }

        #endregion
        #region Update/Delete/Hide/Show

        /// <summary>
        /// The incoming options must be SyPolylineOptions, or an exception is thrown after the base
        /// call has already run. The first waypoint, if any, gives the position passed to
        /// LiveUpdateHelper.
        /// </summary>
        public override void LiveAddorUpdate(SyMapObjOptions syMapObjOptions)
        {
            base.LiveAddorUpdate(syMapObjOptions);
            _plOptions = syMapObjOptions as SyPolylineOptions;
            if (_plOptions == null)
            {
                throw new Exception("Cannot convert to SyPolylineOptions");
            }
            FillOutlineAndSetInitPoint(_plOptions.WayPoints);
            if (_plOptions.WayPoints.Count > 0)
            {
                var tmp = _plOptions.WayPoints[0];
                LiveUpdateHelper(tmp.Lat, tmp.Lng,
                    _plOptions.Name, _plOptions.Text,
                    0, _plOptions.LineForeColor);
            }

            Hide();
            Show();
        }

        /// <summary>
        /// Moves the whole line so its first waypoint lands on Latitude and Longitude, keeping its
        /// shape. For example, first point (10, 20) and target (11, 19) give offsets +1 and -1, so
        /// (12, 22) becomes (13, 21). An empty waypoint list makes the index read throw.
        /// </summary>
        public override void Update()
        {
            base.Update();
            _plOptions.Text = DrawItemDescription;
            _plOptions.LineForeColor = DrawItemLineForColorWinforms;

            var firstLocation = _plOptions.WayPoints[0];
            var hsTran = Latitude - firstLocation.Lat;
            var vsTran = Longitude - firstLocation.Lng;
            for (var i = 0; i < _plOptions.WayPoints.Count; i++)
            {
                var location = _plOptions.WayPoints[i];
                location.Lat = location.Lat + hsTran;
                location.Lng = location.Lng + vsTran;

                // Writing the value back keeps the shift even if SyLatLng is a value type.
                _plOptions.WayPoints[i] = location;
            }

            FillOutlineAndSetInitPoint(_plOptions.WayPoints);


            Hide();
            Show();
        }

        public override void Delete()
        {
            if (_polyline != null)
            {
                SyMapControl.GeoPolyline_Delete(_polyline);
                _polyline = null;
            }
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }
        }

        /// <summary>
        /// Visibility becomes Hide only when a polyline was actually removed.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            if (_polyline != null)
            {
                SyMapControl.GeoPolyline_Delete(_polyline);
                _polyline = null;
                ItemVisibility = DrawItemVisibility.Hide;
            }
        }

        /// <summary>
        /// Adds a polyline only when none is present, so a second Show does not draw the line
        /// twice.
        /// </summary>
        public override void Show()
        {
            base.Show();
            if (_polyline == null)
            {
                _polyline = SyMapControl.GeoPolyline_Add(_plOptions);
                SyMapControl.GeoPolyline_Finalize(_polyline);
                ItemVisibility = DrawItemVisibility.Show;
            }
        }
        #endregion
    }
}
