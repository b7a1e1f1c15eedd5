/*
 * Shows one position source as a single pushpin on the map control held in its TargetInfo. Each
 * fix goes through TrackInfo, which fills the pushpin options, rebuilds the note text with
 * SetNote, adds the pushpin on the first fix and updates it on later ones, then raises PosChanged.
 * A timer is restarted after every fix; if it fires before the next fix, the pushpin image is
 * switched once to the one returned for angle -1. ProcessData turns NMEA $GPRMC sentences into
 * TrackInfo calls, and the remaining public methods change colour, street view or balloon state on
 * an existing pushpin.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.ZenleMex;
using Log = BradaVan.Global.Tools.Log;


namespace BradaVan.RIOS.CHW.GpsView
{
    class SubAsset : IDisposable
    {
        private TargetInfo m_targetInfo;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread; its interval is the target's
        /// TimeToTurnToCircle, read once at construction.
        /// </summary>
        private readonly Timer m_timer = new Timer();

        private SyPushpin m_ppLocation;
        /// <summary>
        /// Created on the first TrackInfo that reaches a loaded map and reused for every update
        /// after that; PpOptions is null until then, which GPSTarget checks before reading
        /// coordinates.
        /// </summary>
        private SyPushpinOptions m_ppOptions;

        /// <summary>
        /// Heading from the last $GPRMC sentence, reused when a sentence leaves the course field
        /// empty.
        /// </summary>
        private double m_lastAngle;
        private DateTime m_lastTime;
        private readonly string m_sourceName;
        private static string ls = "GpsView\\SubAsset";

        public event PosChangedHandler PosChanged;

        public SubAsset(TargetInfo targetInfo, string sourceName)
        {
            m_sourceName = sourceName;
            m_targetInfo = targetInfo;
            m_timer.Interval = targetInfo.TimeToTurnToCircle;
            m_timer.Tick += m_timer_Tick;
        }

        /// <summary>
        /// Rebuilds Title, plain Note and NoteHtml from the current options, so it must run after
        /// position, angle, speed and time are set. NoteHtml opens div, font and bold tags that
        /// later appends close, so the appends must keep this order.
        /// </summary>
        private void SetNote()
        {
            var angleValidstr = "";
            if (m_ppOptions.AngleValid == false)
            {
                angleValidstr = " (Not Valid)";
            }
            var color = "#000000"; //Black
            // A negative colour index keeps black text; the listed light palette colours are also
            // replaced by black.
            if (m_ppOptions.ColorIndex > -1)
            {
                color = System.Drawing.ColorTranslator.ToHtml(SyMapColors.GetColors()[m_ppOptions.ColorIndex]);
                if(color == "#CCFFFF" || color == "#CCFFCC" || color == "#FFFF99" || color == "#FFFF00" || color == "#FFFFFF" )
                {
                    color = "#000000"; //Black
                }
            }
            m_ppOptions.NoteHtml = "<div id=\"content\"><font size=\"1.5\" face=\"Verdana\" color=\"" + color + "\"><b>" + System.Net.WebUtility.HtmlEncode(m_targetInfo.TargetName);
            m_ppOptions.Note = "";

            m_ppOptions.Title = m_targetInfo.TargetName;

            // Legacy targets and an empty source name show the target name alone. Otherwise the
            // source name is added, HTML-encoded in the HTML note and unchanged in the title.
            if (!TargetInfo.IsLegacy)
            {
                if (m_sourceName != "")
                {
                    m_ppOptions.Title += " (Source Name = " + m_sourceName +")";
                    m_ppOptions.NoteHtml += " (Source Name = " + System.Net.WebUtility.HtmlEncode(m_sourceName) + ")";
                }
            }

            // Coordinates are shown to five decimals, e.g. 48.1173456 becomes 48.11735.
            double lat = Math.Round(m_ppOptions.Lat, 5);
            double lng = Math.Round(m_ppOptions.Lng, 5);

            var headingWithCardinalDirection = SyMapHelper.GetHeadingWithCardinalDirection(m_ppOptions.Angle);
            var speedWithUnits = SyMapHelper.GetSpeedMilesPerHour(m_ppOptions.SpeedUnits, m_ppOptions.Speed);

            m_ppOptions.Note += string.Format("Lat: {0}\nLon: {1}\nHeading: {2}{3}", 
                lat, lng, headingWithCardinalDirection, angleValidstr);
            m_ppOptions.NoteHtml += string.Format("</b></font><br/><font size=\"0.5\" face=\"Verdana\">Lat: {0}<br/>Lon: {1}<br/>Heading: {2}{3}", 
                lat, lng, headingWithCardinalDirection, angleValidstr);

            if (m_ppOptions.SpeedValid)
            {
                m_ppOptions.Note += "\nSpeed: " + speedWithUnits;
                m_ppOptions.NoteHtml += "<br/>Speed: " + speedWithUnits;
            }

            m_ppOptions.Note += "\nTime: " + m_ppOptions.Time;
            m_ppOptions.NoteHtml += "<br/>Time: " + m_ppOptions.Time + "</font></div>";
        }

        public void UpdateColor(int colorIndex)
        {
            // The colour is stored first in the TargetInfo, which GPSTarget hands to all of a
            // target's sub-assets, so a pushpin created later picks it up there. An existing
            // pushpin is redrawn with the new note colour.
            m_targetInfo.ColorIndex = colorIndex;
            if (m_ppLocation != null)
            {
                m_ppOptions.ColorIndex = colorIndex;
                SetNote();
                m_targetInfo.SyMapControl.Pushpin_UpdateAllOptions(m_ppLocation);
            }
        }

        public void UpdateStreetView(bool streetViewMe)
        {
            // As with colour, the flag is kept in TargetInfo so the next TrackInfo applies it even
            // if no pushpin exists yet.
            m_targetInfo.StreetViewMe = streetViewMe;
            if (m_ppLocation != null)
            {
                m_ppOptions.GoogleStreetViewMe = streetViewMe;
                m_targetInfo.SyMapControl.Pushpin_UpdateAllOptions(m_ppLocation);
            }
        }

        /// <summary>
        /// Any state other than Shown becomes Shown; only the balloon state is pushed to the map,
        /// not the other options.
        /// </summary>
        public void ToggleInfoWindowState()
        {
            if (m_ppLocation != null)
            {
                if (m_ppOptions.BalloonState == SyBalloonState.Shown)
                {
                    m_ppOptions.BalloonState = SyBalloonState.Hidden;
                }
                else
                {
                    m_ppOptions.BalloonState = SyBalloonState.Shown;
                }

                m_targetInfo.SyMapControl.Pushpin_UpdateBalloonStateOnly(m_ppLocation);
            }
        }

        public void ShowInfoWindow(bool show)
        {
            if (m_ppLocation != null)
            {
                if (show)
                {
                    m_ppOptions.BalloonState = SyBalloonState.Shown;
                }
                else
                {
                    m_ppOptions.BalloonState = SyBalloonState.Hidden;
                }

                m_targetInfo.SyMapControl.Pushpin_UpdateBalloonStateOnly(m_ppLocation);
            }
        }

        /// <summary>
        /// Scans text that may hold several lines and several $-separated sentences. Each $GPRMC
        /// sentence with more than 10 fields and non-empty time, date and both coordinate pairs
        /// becomes one TrackInfo call. Heading is marked valid; speed is not read from the sentence
        /// and is sent as -1 flagged invalid.
        /// </summary>
        protected void ProcessData(string line)
        {
            double lat = 0;
            double lng = 0;
            double angle = m_lastAngle;
            if (
                line.Contains("$GPRMC")
                )
            {
                var stringslines = line.Split("\r\n".ToCharArray());
                foreach (var l in stringslines)
                {
                    var stringslines2 = l.Split(new[] { '$' });
                    foreach (var l2 in stringslines2)
                    {
                        if (l2.StartsWith("GPRMC"))
                        {
                            var strs = l2.Split(new[] { ',' });

                            // Field 1 is the UTC time, fields 3 to 6 are latitude and longitude
                            // with their hemisphere letters, 8 is the course and 9 is the date.
                            if (
                                (strs.Length > 10) &&
                                (strs[3].Trim() != "") &&
                                (strs[4].Trim() != "") &&
                                (strs[5].Trim() != "") &&
                                (strs[6].Trim() != "") &&
                                (strs[1].Trim() != "") &&
                                (strs[9].Trim() != "")
                                )
                            {
                                var timestamp = GetTime(strs[1].Trim(), strs[9].Trim());
                                lat = ConvertDegrees(strs[3].Trim(), strs[4].Trim());
                                lng = ConvertDegrees(strs[5].Trim(), strs[6].Trim());
                                if (strs[8] != "")
                                {
                                    angle = Double.Parse(strs[8].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                                }
                                m_lastAngle = angle;
                                m_lastTime = timestamp;
                                TrackInfo(lat, lng, angle, true, -1.0, false, timestamp);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drops the fix when the map control is missing or not loaded. Otherwise it fills the
        /// options, creates or updates the pushpin and raises PosChanged. The stop here and the
        /// start at the end restart the timer's countdown on every fix, including one whose update
        /// threw and was logged.
        /// </summary>
        public void TrackInfo(double cLatitude, double cLongitude, double cAngle, bool cHeadingValid, double cSpeed, bool cSpeedValid, DateTime cTime, SySpeedUnits cSpeedUnits = SySpeedUnits.mph)
        {
            if (m_targetInfo.SyMapControl == null)
            {
                return;
            }

            if (!m_targetInfo.SyMapControl.Loaded)
            {
                return;
            }
            if (m_ppOptions == null)
            {
                m_ppOptions = new SyPushpinOptions();
            }

            m_timer.Stop();
            try
            {
                // Surveillance assets keep their fixed position and camera image whatever
                // coordinates are passed; other assets get a heading-dependent client or tracking
                // image.
                if (TargetInfo.AssetType == ProfileMapOverlayClass.Surveillance)
                {
                    m_ppOptions.ImageKey = "camera_fixed1";
                    m_ppOptions.Lat = TargetInfo.FixedLatitude;
                    m_ppOptions.Lng = TargetInfo.FixedLongitude;
                }
                else
                {
                    m_ppOptions.ImageKey = (TargetInfo.TargetType == TargetTypes.ClientTarget) ? SyMapHelper.GetClientImageName(cAngle) : SyMapHelper.GetTrackingImageName(cAngle);
                    m_ppOptions.Lat = cLatitude;
                    m_ppOptions.Lng = cLongitude;
                }
                m_ppOptions.ColorIndex = m_targetInfo.ColorIndex;
                m_ppOptions.Angle = cAngle;
                m_ppOptions.AngleValid = cHeadingValid;
                m_ppOptions.Speed = cSpeed;
                m_ppOptions.SpeedValid = cSpeedValid;
                m_ppOptions.SpeedUnits = cSpeedUnits; 
                m_ppOptions.Time = cTime;
                SetNote();
                m_ppOptions.GoogleStreetViewMe = m_targetInfo.StreetViewMe;

                m_ppOptions.SetBalloonState = false;

                if (m_ppLocation == null)
                {
                    // The outline is a zero-size box at the marker's own point; later fixes update
                    // it in place.
                    m_ppOptions.Outline = new MapFrame() { Tp = m_ppOptions.Lat, Bm = m_ppOptions.Lat, Rt = m_ppOptions.Lng, Lt = m_ppOptions.Lng };
                    m_ppLocation = m_targetInfo.SyMapControl.Pushpin_Add(m_ppOptions);
                }
                else
                {
                    m_ppOptions.Outline.Tp = m_ppOptions.Lat;
                    m_ppOptions.Outline.Bm = m_ppOptions.Lat;
                    m_ppOptions.Outline.Rt = m_ppOptions.Lng;
                    m_ppOptions.Outline.Lt = m_ppOptions.Lng;
                    m_targetInfo.SyMapControl.Pushpin_UpdateAllOptions(m_ppLocation);
                }

                if (PosChanged != null)
                {
                    PosChanged(this);
                }
            }
            catch (Exception e)
            {
                Log.WriteError(ls, e.Message);
            }
            m_timer.Start();
        }

        /// <summary>
        /// Fires when no fix has arrived for one interval: the image is replaced by the one for
        /// angle -1 and the timer is stopped, so this happens once per silence. The early returns
        /// leave the timer running, so the check repeats every interval.
        /// </summary>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (m_ppLocation == null)
                {
                    return;
                }
                if (m_targetInfo == null)
                {
                    return;
                }
                if (m_targetInfo.SyMapControl == null)
                {
                    return;
                }
                if (!m_targetInfo.SyMapControl.Loaded)
                {
                    return;
                }
                if (m_targetInfo.AssetType == ProfileMapOverlayClass.Surveillance)
                {
                    return;
                }
                m_ppOptions.ImageKey = (TargetInfo.TargetType == TargetTypes.ClientTarget) ? SyMapHelper.GetClientImageName(-1) : SyMapHelper.GetTrackingImageName(-1);
                m_targetInfo.SyMapControl.Pushpin_UpdateImageOnly(m_ppLocation);
                m_timer.Stop();
            }
            catch (Exception ex)
            {
                Log.WriteException(ls, ex);
            }
        }


        /// <summary>
        /// Removes the pushpin if one was added; with no pushpin the timer is left as it is.
        /// </summary>
        public void Dispose()
        {
            if (m_ppLocation != null)
            {
                m_targetInfo.SyMapControl.Pushpin_Delete(m_ppLocation);
                m_timer.Stop();
            }
        }


        /// <summary>
        /// Builds "ddMMyy HHmmss" from the NMEA time and date fields. Fractional seconds are cut
        /// off, e.g. "123519.50" becomes "123519", and a date longer than six characters keeps its
        /// last six. ParseExact throws when the result does not match, and ProcessData does not
        /// catch it.
        /// </summary>
        private DateTime GetTime(string timeInfo, string dateInfo)
        {
            if (timeInfo.Length > 6)
            {
                timeInfo = timeInfo.Remove(timeInfo.IndexOf("."));
            }
            if (dateInfo.Length > 6)
            {
                if (dateInfo.Contains("."))
                {
                    dateInfo = dateInfo.Remove(dateInfo.IndexOf("."));
                }
                dateInfo = dateInfo.Substring(dateInfo.Length - 6);
            }
            var dateTime1 = DateTime.ParseExact(dateInfo + " " + timeInfo, "ddMMyy HHmmss", null);

            return dateTime1;
        }
        /// <summary>
        /// Converts NMEA ddmm.mmmm or dddmm.mmmm to decimal degrees by taking the hundreds as
        /// degrees and the remainder as minutes. E.g. "4807.038" gives 48 + 7.038/60 = 48.1173; "S"
        /// and "W" make the result negative.
        /// </summary>
        private double ConvertDegrees(string x, string dir)
        {
            var selectedLat = double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
            var selectedLatDegrees = (int)(selectedLat / 100);
            var latMinutes = selectedLat - (((int)(selectedLat / 100)) * 100);
            var minutes = latMinutes / 60;
            var lat =  (double)selectedLatDegrees + minutes;
            if (dir == "S" || dir == "W")
            {
                lat = -lat;
            }
            return lat;
        }

        internal TargetInfo TargetInfo
        {
            get
            {
                return m_targetInfo;
            }
        }

        public SyPushpinOptions PpOptions
        {
            get
            {
                return m_ppOptions;
            }
        }
    }
}
