/*
 * Records a freehand line by appending each pointer position while drawing. The first point
 * creates the map polyline from the options. Later points go one at a time to
 * GeoPolyline_UpdateWayPoints while also building up in _plOptions.WayPoints. EndDraw appends the
 * release point, finalizes the line, removes the pushpin and records the outline. Update,
 * LiveAddorUpdate, Hide and Show redraw by deleting and re-adding the polyline from the stored
 * options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BradaVan.ZenleMex.Draw
{
    internal class SyDrawScribble : SyDrawItem
    {
        #region Variable Declaration

        private SyPolylineOptions _plOptions;
        private SyPolyline _polyline;

        #endregion
        #region Constructor

        public SyDrawScribble(SyMapControl syMapControl, Color lineColor, SyPolylineEndType endType)
            : base(syMapControl)
        {
            _plOptions = new SyPolylineOptions()
            {
                WayPoints = new List<SyLatLng>(),
                LineForeColor = lineColor,
                LineWeight = 2,
                LineVisible = true,
                LineOpacity = 1,
                DrawItemType = DrawItemType.Scribble,
                EndType = endType,
                ID = Guid.NewGuid()
            };
            SyMapObjOptions = _plOptions;
            DrawItemLineForColorWinforms = lineColor;
        }

        #endregion
        #region Member Functions

        /// <summary>
        /// Moves outside Start or InProgress are ignored. Returns false in every case.
        /// </summary>
        public override bool ProgressDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.Start ||
               DrawProgressState == DrawProgressStates.InProgress)
            {
                ProgressScribble(e.SyLatLng);
                DrawProgressState = DrawProgressStates.InProgress;
            }
            return false;
        }

        /// <summary>
        /// The list only grows and is never cleared, so a long drag yields one waypoint per move
        /// event. The pushpin position is not added; the scribble starts at the first reported
        /// pointer position.
        /// </summary>
        private void ProgressScribble(SyLatLng currentLoc)
        {
            _plOptions.WayPoints.Add(currentLoc);
            if (_polyline == null)
            {
                _polyline = SyMapControl.GeoPolyline_Add(_plOptions);
            }
            else
                SyMapControl.GeoPolyline_UpdateWayPoints(_polyline, currentLoc);
        }

        public override bool EndDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.InProgress)
            {
                EndLine(e.SyLatLng);
                DrawProgressState = DrawProgressStates.Stop;
            }
            return true;
        }

        /// <summary>
        /// The release point is appended after all move points, so it may repeat the last one.
        /// </summary>
        private void EndLine(SyLatLng currentLoc)
        {
            _plOptions.WayPoints.Add(currentLoc);
            // With no earlier move, the polyline is created here from the points gathered so far.
            if (_polyline == null)
                _polyline = SyMapControl.Polyline_Add(_plOptions);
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
        /// Translates the whole scribble so its first point lands on Latitude/Longitude. First
        /// point (0, 0) with target (2, -1) moves (1, 1) to (3, 0). An empty list makes the index
        /// read throw.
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

                _plOptions.WayPoints[i] = location;
            }

            FillOutlineAndSetInitPoint(_plOptions.WayPoints);

            Hide();
            Show();
        }

        /// <summary>
        /// Options that are not SyPolylineOptions throw after the base call. The first waypoint, if
        /// present, is passed to LiveUpdateHelper.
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
        /// Adds and finalizes only when no polyline exists, so repeated Show calls draw it once.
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
