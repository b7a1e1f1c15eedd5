/*
 * Draws a rectangle aligned to latitude and longitude between a pushpin corner and the pointer.
 * While dragging, ProgressRectangle rebuilds a closed five-point ring from the two corners and
 * adds or updates the map polygon. EndRectangle sorts the corners into minimum and maximum
 * latitude and longitude, writes the final ring, finalizes it, removes the pushpin and records the
 * outline. Update, LiveAddorUpdate, Hide and Show change _pgOptions and redraw by deleting and
 * re-adding the polygon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BradaVan.ZenleMex.Draw
{
    internal class SyDrawRectangle : SyDrawItem
    {
        #region Variable Declaration

        private SyPolygonOptions _pgOptions;
        private SyPolygon _polygon;
        #endregion
        #region Constructor

        public SyDrawRectangle(SyMapControl syMapControl, Color lineColor)
            : base(syMapControl)
        {
            _pgOptions = new SyPolygonOptions()
            {
                WayPoints = new List<SyLatLng>(),
                LineForeColor = lineColor,
                LineWeight = 2,
                LineVisible = true,
                LineOpacity = 1,
                DrawItemType = DrawItemType.Rectangle,
                ID = Guid.NewGuid()
            };

            SyMapObjOptions = _pgOptions;
            DrawItemLineForColorWinforms = lineColor;
        }

        #endregion
        #region Member Functions

        /// <summary>
        /// Only Start or InProgress moves reshape the rectangle. Returns false in every case.
        /// </summary>
        public override bool ProgressDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.Start ||
               DrawProgressState == DrawProgressStates.InProgress)
            {
                ProgressRectangle(e.SyLatLng);
                DrawProgressState = DrawProgressStates.InProgress;
            }
            return false;
        }

        private void ProgressRectangle(SyLatLng currentLoc)
        {
            // Rebuilt on every move, so the list always holds exactly five points, and the pushpin
            // must exist because its position is read.
            _pgOptions.WayPoints.Clear();

            // For example, anchor (10, 20) and pointer (12, 18) give (10, 20), (12, 20), (12, 18),
            // (10, 18), (10, 20), ending where the ring started.
            _pgOptions.WayPoints.Add(new SyLatLng(Pushpin.Options.Lat, Pushpin.Options.Lng));
            _pgOptions.WayPoints.Add(new SyLatLng(currentLoc.Lat, Pushpin.Options.Lng));
            _pgOptions.WayPoints.Add(currentLoc);
            _pgOptions.WayPoints.Add(new SyLatLng(Pushpin.Options.Lat, currentLoc.Lng));
            _pgOptions.WayPoints.Add(new SyLatLng(Pushpin.Options.Lat, Pushpin.Options.Lng));

            if (_polygon == null)
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
            else
                SyMapControl.GeoPolygon_UpdateWayPoints(_polygon);
        }

        /// <summary>
        /// Finishes only from InProgress but returns true regardless.
        /// </summary>
        public override bool EndDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.InProgress)
            {
                EndRectangle(e.SyLatLng);
                DrawProgressState = DrawProgressStates.Stop;
            }
            return true;
        }

        private void EndRectangle(SyLatLng currentLoc)
        {
            // veTop takes the smaller latitude and veBottom the larger; veLeftX takes the smaller
            // longitude and veRightX the larger.
            double veTop, veBottom;
            double veLeftX, veRightX;
            if (currentLoc.Lat > Pushpin.Options.Lat)
            {
                veTop = Pushpin.Options.Lat;
                veBottom = currentLoc.Lat;
            }
            else
            {
                veTop = currentLoc.Lat;
                veBottom = Pushpin.Options.Lat;
            }
            if (currentLoc.Lng < Pushpin.Options.Lng)
            {
                veLeftX = currentLoc.Lng;
                veRightX = Pushpin.Options.Lng;
            }
            else
            {
                veLeftX = Pushpin.Options.Lng;
                veRightX = currentLoc.Lng;
            }
            _pgOptions.WayPoints.Clear();
            // With anchor (10, 20) and release (12, 18), the values are veTop 10, veBottom 12,
            // left 18 and right 20. The ring is then (12, 18), (10, 18), (10, 20), (12, 20), (12,
            // 18), so the order no longer depends on drag direction.
            _pgOptions.WayPoints.Add(new SyLatLng(veBottom, veLeftX));
            _pgOptions.WayPoints.Add(new SyLatLng(veTop, veLeftX));
            _pgOptions.WayPoints.Add(new SyLatLng(veTop, veRightX));
            _pgOptions.WayPoints.Add(new SyLatLng(veBottom, veRightX));
            _pgOptions.WayPoints.Add(new SyLatLng(veBottom, veLeftX));
            // A rectangle never previewed by a move is created here. Otherwise the existing
            // polygon is finalized.
            if (_polygon == null)
            {
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
            }
            else
            {
                SyMapControl.GeoPolygon_Finalize(_polygon);
            }
            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }

            FillOutlineAndSetInitPoint(_pgOptions.WayPoints);

        }

        #endregion
        #region Update/Delete/Hide/Show

        /// <summary>
        /// Non-polygon options throw after the base call has run. The first waypoint, if any, sets
        /// the position given to LiveUpdateHelper.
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
        /// Moves all five corners by the offset that puts the first one on Latitude/Longitude.
        /// First corner (1, 1) with target (3, 0) moves (2, 4) to (4, 3). An empty list makes the
        /// index read throw.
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
        /// The base Hide and Show run only inside the LstLocations check, and Show always adds a
        /// new polygon, so Show is paired with a prior Hide in Update and LiveAddorUpdate.
        /// </summary>
        public override void Hide()
        {
            if (LstLocations != null)
            {
                base.Hide();
                SyMapControl.GeoPolygon_Delete(_polygon);
                _polygon = null;
                ItemVisibility = DrawItemVisibility.Hide;
            }
        }

        public override void Show()
        {
            if (LstLocations != null)
            {
                base.Show();
                _polygon = SyMapControl.GeoPolygon_Add(_pgOptions);
                SyMapControl.GeoPolygon_Finalize(_polygon);
                ItemVisibility = DrawItemVisibility.Show;
            }
        }

        #endregion
    }
}
