/*
 * Keeps the set of GPS targets shown on a map control, keyed by target ID, and feeds them location
 * fixes from several input formats. AddTarget builds the GPSTarget subclass for the target type
 * and subscribes to its PositionChanged. Fixes arriving as comma-separated legacy text, protobuf
 * location updates or the device's own GeoCoordinateWatcher are passed to the matching target's
 * TrackInfo. Each resulting position change may re-frame the map, depending on IsAutoTracking and
 * IsAutoZoom. Setting IsMyLocation adds or removes a client target for this machine and starts the
 * watcher that drives it.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Globalization;
using System.IO;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.ZenleMex;
using bradavan.rios.gps;
using Log = BradaVan.Global.Tools.Log;


namespace BradaVan.RIOS.CHW.GpsView
{
    class GPSTracker
    {
        private const string ls = "RIOSGPS/GPSTracker";
        /// <summary>
        /// All targets by ID; used for lookups, disposal and the first-fix zoom in GetSumAreaAll.
        /// </summary>
        private readonly Dictionary<uint, GPSTarget> m_listTargets;
        /// <summary>
        /// Targets that count for automatic re-framing; every add, delete and clear in this class
        /// is applied here together with m_listTargets.
        /// </summary>
        private readonly Dictionary<uint, GPSTarget> m_lstVisTargets;
        private readonly SyMapControl m_syMapCtrl;
        private bool m_isAutoZoom;
        private bool m_isMyLocation = false;
        private readonly TargetInfo m_myTargetInfo;
        /// <summary>
        /// Set when a ClientTarget is added; UpdateMyGpsLocation feeds the watcher's fixes to it.
        /// </summary>
        private GPSTarget m_myGpsTarget;
        private GeoCoordinateWatcher m_geoWatcher;
        /// <summary>
        /// Previous known device fix, used to derive a bearing when the watcher reports no course;
        /// left unchanged while the location is unknown.
        /// </summary>
        private GeoPosition<GeoCoordinate> m_myLastGeoPosition;
        private readonly IAssetRepository m_allAssets;
        /// <summary>
        /// Cleared by the first position change that reaches a loaded map, which frames all targets
        /// instead of only the visible ones.
        /// </summary>
        private bool m_firstLocation = true;

        public GPSTracker(SyMapControl syMapCtrl, IAssetRepository allAssets)
        {
            m_allAssets = allAssets;
            // Auto-tracking starts on; auto-zoom and my-location start off.
            IsAutoTracking = true;

            m_syMapCtrl = syMapCtrl;
            m_listTargets = new Dictionary<uint, GPSTarget>();
            m_lstVisTargets = new Dictionary<uint, GPSTarget>();

            var myAsset = allAssets.MyAsset;
            // Describes this machine's own asset as a client target with colour index 1; it is
            // added to the map only when IsMyLocation is set to true.
            m_myTargetInfo = new TargetInfo(allAssets)
            {
                TargetID = allAssets.MyAssetID.CPPID,
                TargetName = myAsset.AssetName,
                Port = "",
                TargetType = TargetTypes.ClientTarget,
                StreetViewMe = false,
                ColorIndex = 1,
                SyMapControl = m_syMapCtrl
            };
        }

        internal void AddTarget(TargetInfo targetInfo)
        {
            // The first target added gets street view, so one marker has it before
            // SetStreetViewForAsset picks another.
            if (m_listTargets.Count == 0)
            {
                targetInfo.StreetViewMe = true;
            }

            GPSTarget item = null;
            if (targetInfo.TargetType == TargetTypes.HTTPTarget)
            {
                item = new HTTPTarget(targetInfo);
            }
            else if (targetInfo.TargetType == TargetTypes.TCPTarget)
            {
                item = new TCPTarget(targetInfo);
            }
            else if (targetInfo.TargetType == TargetTypes.ClientTarget)
            {
                m_myGpsTarget = new ClientTarget(targetInfo);
                item = m_myGpsTarget;
            }
            // Target types other than the three handled above create nothing and the call is
            // ignored. Dictionary.Add throws for a TargetID already present, after the
            // PositionChanged handler has been attached.
            if (item != null)
            {
                item.PositionChanged += gpsTarget_PositionChanged;
                m_listTargets.Add(targetInfo.TargetID, item);
                m_lstVisTargets.Add(targetInfo.TargetID, item);
            }
        }

        internal void UpdatePort(uint targetID, string port)
        {
            if (m_listTargets.ContainsKey(targetID))
            {
                // Only TCPTarget targets take a port; for any other type or an unknown ID nothing
                // changes.
                var target = m_listTargets[targetID] as TCPTarget;
                if (target != null) target.UpdatePort(port);
            }
        }

        internal void UpdateColor(uint targetID, int colorIndex)
        {
            if (m_listTargets.ContainsKey(targetID))
            {
                m_listTargets[targetID].UpdateColor(colorIndex);
            }
        }

        /// <summary>
        /// Unknown IDs are ignored; Dispose removes the target's pushpins from the map before the
        /// entry is dropped.
        /// </summary>
        internal void DeleteTarget(uint targetID)
        {
            if (m_lstVisTargets.ContainsKey(targetID))
            {
                m_lstVisTargets.Remove(targetID);
            }
            if (m_listTargets.ContainsKey(targetID))
            {
                m_listTargets[targetID].Dispose();
                m_listTargets.Remove(targetID);
            }
        }

        /// <summary>
        /// Builds a comma-terminated list, e.g. IDs 3 and 7 give "3,7,"; with no targets the result
        /// is an empty string.
        /// </summary>
        internal string GetListofTargets()
        {
            string IDs = "";
            foreach (var targetID in m_listTargets.Keys)
            {
                IDs += targetID.ToString() + ",";
            }
            return IDs;
        }

        internal bool IsTargetPresent(uint targetID)
        {
            if (m_listTargets.ContainsKey(targetID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disposes every target, empties both dictionaries and stops the device watcher;
        /// m_myGpsTarget and m_firstLocation keep their values.
        /// </summary>
        internal void DeleteAllTargets()
        {
            foreach (UInt32 targetID in m_listTargets.Keys)
            {
                m_listTargets[targetID].Dispose();
            }
            m_listTargets.Clear();
            m_lstVisTargets.Clear();
            StopGPSListener();
        }

        /// <summary>
        /// Returns the current IDs absent from newIDs without removing them; e.g. current {1,2,3}
        /// and newIDs [2,4] give [1,3].
        /// </summary>
        internal List<uint> GetTargetsToBeRemoved(List<uint> newIDs)
        {
            var oldIDs = new List<uint>();
            foreach (var targetId in m_listTargets.Keys)
            {
                if (!newIDs.Contains(targetId))
                {
                    oldIDs.Add(targetId);
                }
            }
            return oldIDs;
        }

        internal void ShowVideo(uint targetID)
        {
        }

        /// <summary>
        /// Passes true to the target whose ID matches and false to all others, so at most one
        /// target keeps street view.
        /// </summary>
        internal void SetStreetViewForAsset(uint targetID)
        {
            foreach (var targetId in m_listTargets.Keys)
            {
                var targetInfo = m_listTargets[targetId];
                targetInfo.UpdateStreetView(targetInfo.TargetInfo.TargetID == targetID);
            }
        }

        internal void ToggleInfoWindow(uint targetId)
        {
            if (m_listTargets.ContainsKey(targetId))
            {
                m_listTargets[targetId].ToggleInfoWindowState();
            }
        }

        internal void ShowAllInfoWindows(bool show)
        {
            foreach (var targetInfo in m_listTargets.Values)
            {
                targetInfo.ShowInfoWindow(show);
            }
        }

        /// <summary>
        /// Expects exactly eight comma-separated fields: seconds from the fixed base date,
        /// latitude, longitude, peer ID, heading, heading-valid flag, speed and speed-valid flag. A
        /// line with any other field count is ignored; a parse failure in the first five fields is
        /// logged and drops the line.
        /// </summary>
        internal void OnData_LegacyLocation(string sdata)
        {
            try
            {
                var strs = sdata.Split(new[] { ',' });
                if (strs.Length == 8)
                {
                    var totalSecs = double.Parse(strs[0], CultureInfo.InvariantCulture);
                    var timestamp = (new DateTime(1950, 1, 1, 1, 0, 0))
                        .AddSeconds(totalSecs);

                    var lat = double.Parse(strs[1], CultureInfo.InvariantCulture);
                    var lng = double.Parse(strs[2], CultureInfo.InvariantCulture);
                    // Parsed as a signed integer and then reinterpreted as uint, so the peer ID
                    // must fit in Int32.
                    var peerID = (uint)Int32.Parse(strs[3]);
                    var heading = double.Parse(strs[4], CultureInfo.InvariantCulture);
                    var headingValid = (strs[5] == "1");
                    // Speed counts as valid only when its flag is "1" and the field parses; an
                    // unparseable speed becomes -1 in either case.
                    double speed;
                    var speedValid = false;
                    if (strs[7] == "1")
                    {
                        speedValid = true;
                        if (!double.TryParse(strs[6], NumberStyles.Float, CultureInfo.InvariantCulture, out speed))
                        {
                            speed = -1;
                            speedValid = false;
                        }
                    }
                    else
                    {
                        if (!double.TryParse(strs[6], NumberStyles.Float, CultureInfo.InvariantCulture, out speed))
                        {
                            speed = -1;
                        }
                    }
                    if (m_listTargets.ContainsKey(peerID))
                    {
                        var gpsTarget = m_listTargets[peerID];
                        // Marking the target legacy makes SubAsset leave the source name out of
                        // the marker title and note; the peer ID string serves as the source-name
                        // key.
                        gpsTarget.TargetInfo.IsLegacy = true;
                        gpsTarget.TrackInfo(peerID.ToString(), lat, lng, heading, headingValid, speed, speedValid, timestamp);
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(ls, e);
            }
        }

        internal void OnData_MultiLocationUpdate(byte[] buffer)
        {
            // Deserialization errors are not caught here and reach the caller; per-location errors
            // are logged inside OnData_SingleLocationUpdate, and its return values are ignored.
            var pdu = ProtoBuf.Serializer.Deserialize<PduMultiLocationUpdate>(new MemoryStream(buffer));
            foreach (var singleLocation in pdu.locations)
            {
                OnData_SingleLocationUpdate(singleLocation);
            }
        }

        internal bool OnData_SingleLocationUpdate(Location l)
        {
            try
            {
                Log.WriteDebug(ls, "We got an update for " + l.sourceName);
                // The timestamp is seconds counted from the base date in the code, so a zero
                // timestamp lands in 1970 and is rejected below.
                var timestampDT = new DateTime(1970, 1, 1).AddSeconds( l.timestamp);
                
                Log.WriteDebug(ls, String.Format("Time:{0} Lat:{1} Long:{2}", timestampDT, l.latitude, l.longitude));

                // Fixes for IDs not in m_listTargets are dropped but still return true.
                if (m_listTargets.ContainsKey(l.sourceAssetID))
                {
                    // A position within 0.0001 of 0,0 in both coordinates, or a timestamp in 1970
                    // or earlier, counts as no fix and returns false; accepted fixes pass heading
                    // and speed as valid.
                    if (
                        (Math.Abs(l.latitude) < 0.0001 && Math.Abs(l.longitude) < 0.0001)
                        ||
                        (timestampDT.Year <= 1970)
                        )
                    {
                        return false;
                    }
                    else
                    {
                        m_listTargets[l.sourceAssetID].TrackInfo(l.sourceName, l.latitude, l.longitude, l.heading, true, l.speed, true, timestampDT);   
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteException(ls, e);
            }
            return true;
        }

        /// <summary>
        /// Coordinates are passed as zero; only a Surveillance asset type makes SubAsset replace
        /// them with the fixed latitude and longitude. The port is copied from the asset ID first,
        /// and the source name comes from the asset.
        /// </summary>
        internal void PlotAsset(uint assetID)
        {
            if (m_listTargets.ContainsKey(assetID))
            {
                GPSTarget gpsTarget = m_listTargets[assetID];

                Asset asset;
                if (m_allAssets.TryGetAsset(new AssetID(assetID), out asset))
                {
                    string gpsSourceName = asset.GetVideoSourceName();
                    gpsTarget.TargetInfo.Port = asset.AssetID.PortNumber.ToString();
                    gpsTarget.TrackInfo(gpsSourceName, 0, 0, 0, true, 0, true, gpsTarget.TargetInfo.FixedTimeStamp);
                }
            }
        }

        /// <summary>
        /// Reads a little-endian record of an Int32 seconds count, two doubles for latitude and
        /// longitude and an Int32 peer ID, and returns them as a formatted string; nothing is
        /// plotted. A short buffer or any other error returns the exception message instead.
        /// </summary>
        internal string OnData(byte[] buffer)
        {
            string strRetVal;
            try
            {
                var br = new BinaryReader(new MemoryStream(buffer));
                var totalSecs = br.ReadInt32();
                var lat = br.ReadDouble();
                var lng = br.ReadDouble();

                uint peerID = (uint)br.ReadInt32();

                // This base date differs from the one in OnData_LegacyLocation.
                var timestamp = (new DateTime(1950, 3, 23, 4, 0, 0))
                    .AddSeconds(totalSecs);
                strRetVal = String.Format("{0},{1},{2},{3}"
                                          , timestamp, lat, lng, peerID);
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return strRetVal;
        }

        /// <summary>
        /// Re-frames the visible targets when any of them has a positioned sub-asset outside the
        /// current region. With no visible targets the loop does not run, isWithinRegion stays
        /// false and DoGoToOutline is still called.
        /// </summary>
        internal void ClientSizeChanged()
        {
            if (IsAutoTracking == false)
            {
                return;
            }
            if (!m_syMapCtrl.Loaded)
            {
                return;
            }

            var isWithinRegion = false;
            foreach (var gpsTarget in m_lstVisTargets.Values)
            {
                isWithinRegion = gpsTarget.IsWithinRegion();
                if (!isWithinRegion)
                {
                    break;
                }
            }
            if (!isWithinRegion)
            {
                DoGoToOutline();
            }
        }

        /// <summary>
        /// Runs on every SubAsset position change. The first one zooms to all targets; later ones
        /// re-frame the visible targets on every move under auto-zoom, or under auto-tracking only
        /// when the moved target leaves the region.
        /// </summary>
        private void gpsTarget_PositionChanged(GPSTarget gpsTarget)
        {
            if (IsAutoTracking == false && IsAutoZoom == false)
            {
                return;
            }
            if (!m_syMapCtrl.Loaded)
            {
                return;
            }
            if (gpsTarget != null)
            {
                if (m_firstLocation)
                {
                    m_syMapCtrl.GoToOutline(GetSumAreaAll());
                    m_firstLocation = false;
                    return;
                }
                if (m_lstVisTargets.ContainsValue(gpsTarget))
                {
                    if (IsAutoZoom ||
                        (IsAutoTracking && !gpsTarget.IsWithinRegion()))
                    {
                        DoGoToOutline();
                    }
                }
            }
        }

        private void DoGoToOutline()
        {
            var mapFrame = GetSumAreaVisTargets();
            m_syMapCtrl.GoToOutlineForTracks(mapFrame);
        }

        /// <summary>
        /// Creates and starts the watcher once, then pushes its current position at once so the
        /// client marker appears without waiting for a change event. Errors are logged and leave
        /// the tracker without device updates.
        /// </summary>
        private void StartGPSListener()
        {
            if (m_geoWatcher == null)
            {
                try
                {
                    m_geoWatcher = new GeoCoordinateWatcher();
                    m_geoWatcher.PositionChanged += geoWatcher_PositionChanged;
                    m_geoWatcher.Start();
                    UpdateMyGpsLocation(m_geoWatcher.Position);
                    Log.WriteNormal(ls, "Started GeoWatcher ");
                }
                catch (Exception e)
                {
                    Log.WriteException(ls, e);
                }
            }
        }

        /// <summary>
        /// Setting the field to null lets a later StartGPSListener create a fresh watcher.
        /// </summary>
        private void StopGPSListener()
        {
            if (m_geoWatcher != null)
            {
                try
                {
                    m_geoWatcher.PositionChanged -= geoWatcher_PositionChanged;
                    m_geoWatcher.Stop();
                    m_geoWatcher = null;
                    Log.WriteNormal(ls, "Stopped GeoWatcher ");
                }
                catch (Exception e)
                {
                    Log.WriteException(ls, e);
                }
            }
        }

        private void geoWatcher_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            UpdateMyGpsLocation(e.Position);
        }

        /// <summary>
        /// Does nothing unless IsMyLocation is on and a client target exists. An unknown location
        /// is plotted at the map's configured default coordinates with heading and speed invalid.
        /// </summary>
        private void UpdateMyGpsLocation(GeoPosition<GeoCoordinate> gp)
        {
            try
            {
                if (IsMyLocation && m_myGpsTarget != null)
                {
                    if (gp.Location.IsUnknown)
                    {
                        m_myGpsTarget.TrackInfo(m_myTargetInfo.TargetName, m_syMapCtrl.SyMapParams.MyLocationSettings.DefaultLatitude, m_syMapCtrl.SyMapParams.MyLocationSettings.DefaultLongitude, 0, false, 0,
                                                false, gp.Timestamp.DateTime);
                    }
                    else
                    {
                        var headingValid = true;
                        // Without a valid course the bearing is taken from the previous known fix
                        // to this one; the first fix has no previous fix, so its heading is invalid.
                        if (Double.IsNaN(gp.Location.Course) || Double.IsInfinity(gp.Location.Course))
                        {
                            if (m_myLastGeoPosition == null)
                            {
                                gp.Location.Course = 0;
                                headingValid = false;
                            }
                            else
                            {
                                gp.Location.Course = SyMapHelper.DegreeBearing(m_myLastGeoPosition.Location.Latitude,
                                    m_myLastGeoPosition.Location.Longitude, gp.Location.Latitude, gp.Location.Longitude);
                            }
                        }
                        // Stored after the course has been filled in, so the next fix's bearing is
                        // computed from this position.
                        m_myLastGeoPosition = gp;

                        var speedValid = false;
                        // A missing speed is sent as 0 and flagged invalid, so the note omits it.
                        if (Double.IsNaN(gp.Location.Speed) || Double.IsInfinity(gp.Location.Speed))
                        {
                            gp.Location.Speed = 0;
                        }
                        else
                        {
                            speedValid = true;
                        }

                        m_myGpsTarget.TrackInfo(m_myTargetInfo.TargetName, gp.Location.Latitude, gp.Location.Longitude, gp.Location.Course,
                                                headingValid, gp.Location.Speed, speedValid, gp.Timestamp.DateTime);
                    }


                }
            }
            catch (Exception e)
            {
                Log.WriteException(ls, e);
            }
        }

        /// <summary>
        /// Merges the outlines of all targets into one box, then widens each edge by 0.001; e.g. a
        /// merged top of 48.117 becomes 48.118.
        /// </summary>
        private MapFrame GetSumAreaAll()
        {
            var sumOutline = new MapFrame();
            foreach (var gpsTarget in m_listTargets.Values)
            {
                var outline = gpsTarget.GetOutline();
                if (outline != null)
                {
                    if (outline.Tp > sumOutline.Tp)
                    {
                        sumOutline.Tp = outline.Tp;
                    }
                    if (outline.Bm < sumOutline.Bm)
                    {
                        sumOutline.Bm = outline.Bm;
                    }
                    if (outline.Rt > sumOutline.Rt)
                    {
                        sumOutline.Rt = outline.Rt;
                    }
                    if (outline.Lt < sumOutline.Lt)
                    {
                        sumOutline.Lt = outline.Lt;
                    }
                }
            }
            sumOutline.Tp += 0.001;
            sumOutline.Bm -= 0.001;
            sumOutline.Rt += 0.001;
            sumOutline.Lt -= 0.001;

            return sumOutline;
        }

        /// <summary>
        /// Same merge and 0.001 margin as GetSumAreaAll, but over the visible targets only; this is
        /// the frame DoGoToOutline shows.
        /// </summary>
        private MapFrame GetSumAreaVisTargets()
        {
            var sumOutline = new MapFrame();
            foreach (var gpsTarget in m_lstVisTargets.Values)
            {
                var outline = gpsTarget.GetOutline();
                if (outline != null)
                {
                    if (outline.Tp > sumOutline.Tp)
                    {
                        sumOutline.Tp = outline.Tp;
                    }
                    if (outline.Bm < sumOutline.Bm)
                    {
                        sumOutline.Bm = outline.Bm;
                    }
                    if (outline.Rt > sumOutline.Rt)
                    {
                        sumOutline.Rt = outline.Rt;
                    }
                    if (outline.Lt < sumOutline.Lt)
                    {
                        sumOutline.Lt = outline.Lt;
                    }
                }
            }
            sumOutline.Tp += 0.001;
            sumOutline.Bm -= 0.001;
            sumOutline.Rt += 0.001;
            sumOutline.Lt -= 0.001;

            return sumOutline;
        }

        /// <summary>
        /// Setting true adds the client target and starts the watcher, or plots the watcher's
        /// current position if one is already running. Setting false deletes the client target and
        /// re-frames the visible targets. Assigning true while the client target is listed makes
        /// AddTarget throw on the duplicate ID.
        /// </summary>
        public bool IsMyLocation
        {
            get
            {
                return m_isMyLocation;
            }
            set
            {
                m_isMyLocation = value;
                if (m_isMyLocation)
                {
                    Log.WriteNormal(ls, "Adding My Target");
                    AddTarget(m_myTargetInfo);
                    if (m_geoWatcher == null)
                    {
                        StartGPSListener();
                    }
                    else
                    {
                        UpdateMyGpsLocation(m_geoWatcher.Position);
                    }
                }
                else
                {
                    Log.WriteNormal(ls, "Removing My Target");
                    DeleteTarget(m_myTargetInfo.TargetID);
                    DoGoToOutline();
                }
            }
        }

        public bool IsAutoTracking { get; set; }

        /// <summary>
        /// Turning it on re-frames at once when visible targets exist; turning it off changes
        /// nothing until the next position change.
        /// </summary>
        public bool IsAutoZoom
        {
            get
            {
                return m_isAutoZoom;
            }
            set
            {
                m_isAutoZoom = value;
                if (m_isAutoZoom && (m_lstVisTargets.Count > 0))
                {
                    DoGoToOutline();
                }
            }
        }

        public GeoPosition<GeoCoordinate> MyLastGeoPosition
        {
            get
            {
                return m_myLastGeoPosition;
            }
        }
    }
}
