/*
 * Draws a circle on the map by dragging. The base StartDraw drops a pushpin at the centre. Each
 * ProgressDraw resizes a circle whose radius is the distance from that pushpin to the mouse.
 * EndDraw fixes the final radius, removes the pushpin and computes the outline. All map calls
 * share one SyCircleOptions object, which the base class also sees as SyMapObjOptions, so name
 * edits reach it too; after drawing, Update and LiveAddorUpdate copy values into those options and
 * redraw by calling Hide then Show.
 */
namespace BradaVan.ZenleMex.Draw
{
    internal class SyDrawCircle : SyDrawItem
    {
        /// <summary>
        /// Options shared with the base class through SyMapObjOptions; LiveAddorUpdate replaces the
        /// whole object.
        /// </summary>
        private SyCircleOptions _cOptions;
        /// <summary>
        /// Circle currently on the map; null before one is added and after Hide or Delete.
        /// </summary>
        private SyCircle _circle;
        public SyDrawCircle(SyMapControl syMapControl, System.Drawing.Color lineColor) : base(syMapControl)
        {
            _cOptions = new SyCircleOptions
            {
                LineForeColor = lineColor,
                LineWeight = 2,
                LineVisible = true,
                LineOpacity = 1,
                DrawItemType = DrawItemType.Circle,
                ID = System.Guid.NewGuid(),
            };

            // Assigned before any name is set, because the base DrawItemName setter writes into
            // SyMapObjOptions.Name.
            SyMapObjOptions = _cOptions;
            DrawItemLineForColorWinforms = lineColor;
        }


        public override bool ProgressDraw(SyMapMouseEventArgs e)
        {
            // Only the Start state, set by the base StartDraw, or InProgress accepts points, so
            // mouse moves after EndDraw has set Stop change nothing.
            if (DrawProgressState == DrawProgressStates.Start || DrawProgressState == DrawProgressStates.InProgress)
            {
                DrawProgressState = DrawProgressStates.InProgress;
                ProgressCircle(e.SyLatLng);
            }
            return false;
        }

        /// <summary>
        /// Needs Pushpin to be set, since the centre is read from the pushpin placed by StartDraw.
        /// </summary>
        private void ProgressCircle(SyLatLng currentLoc)
        {
            if (_circle == null)
            {
                _cOptions.Lat = Pushpin.Options.Lat;
                _cOptions.Lng = Pushpin.Options.Lng;
                _cOptions.Lat2 = currentLoc.Lat;
                _cOptions.Lng2 = currentLoc.Lng;
                _cOptions.Radius = SyMapHelper.Distance(_cOptions.Lat, _cOptions.Lng, currentLoc.Lat, currentLoc.Lng);
                // The first call comes from StartDraw at the pushpin's own position, so a circle
                // is added only once a later point gives a positive radius; each move tries again
                // while _circle is still null.
                if (_cOptions.Radius > 0)
                {
                    _circle = SyMapControl.GeoCircle_Add(_cOptions);
                }
            }
            else
            {
                _cOptions.Lat2 = currentLoc.Lat;
                _cOptions.Lng2 = currentLoc.Lng;
                // The centre stays as first read; only the second point and the radius follow the
                // mouse.
                _cOptions.Radius = SyMapHelper.Distance(_cOptions.Lat, _cOptions.Lng, currentLoc.Lat, currentLoc.Lng);
                SyMapControl.GeoCircle_UpdateRadius(_circle);
            }
        }

        public override bool EndDraw(SyMapMouseEventArgs e)
        {
            if (DrawProgressState == DrawProgressStates.InProgress)
            {
                // If the release comes before any move has switched the state to InProgress,
                // nothing is finalised, yet true is still returned.
                StopCircle(e.SyLatLng);
            }
            return true;
        }

        private void StopCircle(SyLatLng currentLoc)
        {
            DrawProgressState = DrawProgressStates.Stop;
            _cOptions.Lat = Pushpin.Options.Lat;
            _cOptions.Lng = Pushpin.Options.Lng;
            // The radius is recomputed from the release point, so the final circle matches where
            // the mouse was let go rather than the last move.
            _cOptions.Radius = SyMapHelper.Distance(_cOptions.Lat, _cOptions.Lng, currentLoc.Lat, currentLoc.Lng);
            // A drag that never produced a positive radius has no circle yet, so the circle is
            // added here instead of being finalised.
            if (_circle == null)
            {
                _circle = SyMapControl.GeoCircle_Add(_cOptions);
            }
            else
            {
                SyMapControl.GeoCircle_Finalize(_circle);
            }

            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }

            // Runs last so Latitude, Longitude and Radius on the view model pick up the final
            // centre and radius.
            FillOutline();
        }

        public override void Update()
        {
            base.Update();

            // Copies the edited view-model values back into the options before the circle is
            // rebuilt.
            _cOptions.Text = DrawItemDescription;
            _cOptions.Lat = Latitude;
            _cOptions.Lng = Longitude;
            _cOptions.Radius = Radius;
            _cOptions.LineForeColor = DrawItemLineForColorWinforms;
            FillOutline();
            // Hide deletes the map circle and Show adds it again from _cOptions, which is how the
            // new values reach the map.
            Hide();
            Show();
        }

        public override void LiveAddorUpdate(SyMapObjOptions syMapObjOptions)
        {
            base.LiveAddorUpdate(syMapObjOptions);
            _cOptions = syMapObjOptions as SyCircleOptions;
            // Options of any other type leave _cOptions null and are rejected here before use.
            if (_cOptions == null) { throw new System.Exception("Cannot convert to SyCircleOptions"); }
            LiveUpdateHelper(_cOptions.Lat, _cOptions.Lng, _cOptions.Name, _cOptions.Text,
                _cOptions.Radius, _cOptions.LineForeColor);
            FillOutline();
            Hide();
            Show();

        }

        public override void Delete()
        {
            if (_circle != null)
            {
                SyMapControl.GeoCircle_Delete(_circle);
                _circle = null;
            }

            if (Pushpin != null)
            {
                SyMapControl.Pushpin_Delete(Pushpin);
                Pushpin = null;
            }

        }

        /// <summary>
        /// Hides DrawItem
        /// </summary>
        public override void Hide()
        {
            // The base class removes the balloon pushpin, then the circle is deleted; visibility
            // changes only if a circle was present.
            base.Hide();

            if (_circle != null)
            {
                SyMapControl.GeoCircle_Delete(_circle);
                _circle = null;
                ItemVisibility = DrawItemVisibility.Hide;
            }

        }

        /// <summary>
        /// Shows DrawItem
        /// </summary>
        public override void Show()
        {
            base.Show();
            if (_circle == null)
            {
                // Adds and finalises in one step, whereas drawing adds the circle first and
                // finalises it on mouse release.
                _circle = SyMapControl.GeoCircle_Add(_cOptions);
                SyMapControl.GeoCircle_Finalize(_circle);
                ItemVisibility = DrawItemVisibility.Show;
            }

        }

        private void FillOutline()
        {
            // Builds a square box with the same degree offset for latitude and longitude; for a
            // centre of 10, 20 and an offset of 0.1 the frame is Tp 10.1, Bm 9.9, Rt 20.1, Lt
            // 19.9.
            double degrees = SyMapHelper.DistanceToDegrees(_cOptions.Radius);
            _cOptions.Outline = new MapFrame()
            {
                Tp = _cOptions.Lat + degrees,
                Bm = _cOptions.Lat - degrees,
                Rt = _cOptions.Lng + degrees,
                Lt = _cOptions.Lng - degrees
            };

            // Syncs the view-model properties from the options; their setters mark the item
            // changed wherever a value differs.
            Latitude = _cOptions.Lat;
            Longitude = _cOptions.Lng;
            Radius = _cOptions.Radius;
            DrawItemLineForColorWinforms = _cOptions.LineForeColor;
        }
    }
}
