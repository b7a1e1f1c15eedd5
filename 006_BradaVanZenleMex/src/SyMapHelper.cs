/*
 * Converts headings into image names, computes rhumb-line bearings and great-circle destination
 * points, converts speed and distance units, and builds and pads map bounding frames. Distance and
 * MidPoint build a two-point WGS84 polyline with the ESRI geometry types. Distance uses its
 * geodesic length, while MidPoint uses the planar GeometryExtension midpoint. Address lookups go
 * to Google, OSM/Nominatim or a MapPoint map depending on the map type. The MapPoint map is
 * fetched once into a static field and handed back by CleanUp, which SingletonSyMap.Deinitialize
 * calls.
 */
using ESRI.ArcGIS.Client.Geometry;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace BradaVan.ZenleMex
{
    public static class SyMapHelper
    {
        /// <summary>
        /// Named log source used by the geocoding methods for debug and exception output.
        /// </summary>
        static BradaVan.Global.Tools.LogSource LS = BradaVan.Global.Tools.LogSource.CreateNamed("ZenleMex/SyMapHelper");

        private const double d_2_r = 0.0174532925199432957; // pi/180
        private const double r_2_d = 57.2957795130823209; // 180/pi

        /// <summary>
        /// MapPoint map taken from MapPointMapping on the first MapPoint address lookup and
        /// returned by CleanUp.
        /// </summary>
        private static BradaVan.ZenleMex.PooledMap m_map = null;

        /// <summary>
        /// Picks one of 24 arrow images, one per 15-degree sector, numbered clockwise from 01 for
        /// north (352.5 to 7.5). Example: 20 degrees lies in (7.5, 22.5], the loop's first sector,
        /// so count is 2 and the name ends in 02.
        /// </summary>
        public static string GetTrackingImageName(double ang)
        {
            // The cast truncates toward zero, so (-4, -3] selects this image and (-3, -2] the
            // history image. Every other negative angle gets the circle.
            if ((int)ang == -3)
            {
                return "antenna_black2";
            }
            if ((int)ang == -2)
            {
                return "history_1";
            }

            if (ang < 0)
            {
                return "track_circle_1";
            }

            if ((ang <= 7.5 && ang >= 0) || (ang > 352.5 && ang <= 360))
            {
                return "track_arr_1 01";
            }

            int count = 1;
            // The sectors are (7.5, 22.5], (22.5, 37.5] and so on, with count running from 2 to
            // 24, and 352.5 itself lands in sector 24. The final pass also covers (352.5, 367.5],
            // so angles just above 360 give 25, and larger angles fall through to the circle.
            for (double log = 7.5; log <= (352.5); log += 15)
            {
                count++;
                if (ang > log && ang <= (log + 15))
                {
                    if (count < 10)
                    {
                        return "track_arr_1 0" + count;
                    }
                    else
                    {
                        return "track_arr_1 " + count;
                    }
                }
            }

            return "track_circle_1";
        }

        /// <summary>
        /// Uses the same 15-degree sector scheme as GetTrackingImageName, with the client image
        /// set; any negative angle gives the red target image.
        /// </summary>
        public static string GetClientImageName(double ang)
        {
            if (ang < 0)
            {
                return "track_client_target red";
            }

            if ((ang <= 7.5 && ang >= 0) || (ang > 352.5 && ang <= 360))
            {
                return "track_client arr_01";
            }

            int count = 1;
            for (double log = 7.5; log <= (352.5); log += 15)
            {
                count++;
                if (ang > log && ang <= (log + 15))
                {
                    if (count < 10)
                    {
                        return "track_client arr_0" + count;
                    }
                    else
                    {
                        return "track_client arr_" + count;
                    }
                }
            }

            return "track_client_target red";
        }

        /// <summary>
        /// Uses the same sector scheme for the shieldbolt arrows; negative angles give the plain
        /// circle.
        /// </summary>
        public static string GetFriendlyDeviceImageName(double ang)
        {
            if (ang < 0)
            {
                return "track_circle_1";
            }

            if ((ang <= 7.5 && ang >= 0) || (ang > 352.5 && ang <= 360))
            {
                return "shieldbolt_arrow01";
            }

            int count = 1;
            for (double log = 7.5; log <= (352.5); log += 15)
            {
                count++;
                if (ang > log && ang <= (log + 15))
                {
                    if (count < 10)
                    {
                        return "shieldbolt_arrow0" + count;
                    }
                    else
                    {
                        return "shieldbolt_arrow" + count;
                    }
                }
            }

            return "track_circle_1";
        }

        public static string GetArrowImageKey(SyLatLng startPoint, SyLatLng endPoint)
        {
            // The bearing from ToBearing lies in [0, 360), so this path never selects the special
            // negative-angle images.
            return GetTrackingImageName(DegreeBearing(startPoint.Lat, startPoint.Lng, endPoint.Lat, endPoint.Lng));
        }

        public static string GetArrowImageKey(double lat1, double lon1, double lat2, double lon2)
        {
            return GetTrackingImageName(DegreeBearing(lat1, lon1, lat2, lon2));
        }

        /// <summary>
        /// DegreeBearing
        /// 
        /// Result is relative: 
        /// 
        ///        North = 0
        ///        East = 90
        ///        South = 180
        ///        West = 270
        ///        
        /// Returns the bearing from one pair of latitude and longitude coordinates to another.
        /// </summary>
        public static double DegreeBearing(
            double lat1, double lon1,
            double lat2, double lon2)
        {
            double dLon = ToRad(lon2 - lon1);
            // dPhi is the difference of Mercator-projected latitudes, so the result is the
            // constant-heading (rhumb line) bearing rather than the great-circle initial bearing.
            double dPhi = Math.Log(
                Math.Tan(ToRad(lat2) / 2 + Math.PI / 4) / Math.Tan(ToRad(lat1) / 2 + Math.PI / 4));
            // Wraps the longitude difference into [-pi, pi] so the bearing takes the short way
            // across the 180th meridian. Example: going from 170 to -170 degrees, a dLon of -340
            // degrees becomes +20 degrees, pointing east.
            if (Math.Abs(dLon) > Math.PI)
                dLon = dLon > 0 ? -(2 * Math.PI - dLon) : (2 * Math.PI + dLon);

            // Atan2 takes the east component first and the north component second, which makes 0
            // north and 90 east.
            return ToBearing(Math.Atan2(dLon, dPhi));
        }


        public static double ToRad(double degrees) { return degrees * (d_2_r); }
        public static double ToDegrees(double radians) { return radians * 180 / Math.PI; }

        /// <summary>
        /// Example: an Atan2 result of -90 degrees becomes (−90 + 360) % 360 = 270.
        /// </summary>
        public static double ToBearing(double radians)
        {
            // convert radians to degrees (as bearing: 0...360)
            return (ToDegrees(radians) + 360) % 360;
        }

        /// <summary>
        /// Finds the point at distance from longitude, latitude
        /// </summary>
        /// <param name="startPointLat"></param>
        /// <param name="startPointLng"></param>
        /// <param name="initialBearingRadians"></param>
        /// <param name="distanceKilometres"></param>
        /// <returns>Tuple with latidude and Longitude</returns>
        public static (double latitude, double longitude) FindPointAtDistanceFrom(
            double startPointLat, double startPointLng,
            double initialBearingRadians,
            double distanceKilometres)
        {
            const double radiusEarthKilometres = 6371.01;
            // Uses a spherical Earth: the distance becomes a central angle in radians before the
            // destination-point formulas are applied.
            var distRatio = distanceKilometres / radiusEarthKilometres;
            var distRatioSine = Math.Sin(distRatio);
            var distRatioCosine = Math.Cos(distRatio);

            var startLatRad = ToRad(startPointLat);
            var startLonRad = ToRad(startPointLng);

            var startLatCos = Math.Cos(startLatRad);
            var startLatSin = Math.Sin(startLatRad);

            // initialBearingRadians must already be in radians, unlike the degree bearings used
            // elsewhere in this class.
            var endLatRads = Math.Asin((startLatSin * distRatioCosine) + (startLatCos * distRatioSine * Math.Cos(initialBearingRadians)));

            // The result is the start longitude plus an offset, not wrapped, so crossing the 180th
            // meridian can give values beyond ±180.
            var endLonRads = startLonRad
                + Math.Atan2(
                    Math.Sin(initialBearingRadians) * distRatioSine * startLatCos,
                    distRatioCosine - startLatSin * Math.Sin(endLatRads));

            return (ToDegrees(endLatRads), ToDegrees(endLonRads));
        }

        public static string GetHeadingWithCardinalDirection(double heading)
        {
            string[] cardinals = { "n", "ne", "e", "se", "s", "sw", "w", "nw", "n" };

            // Adding 23, dividing by 45 and truncating picks the nearest of eight 45-degree
            // directions, and index 8 maps back to north. Example: 30 gives 53/45 = 1, so the
            // output is "30 (NE)", and 350 gives 8, north. Headings of -68 or below, or 382 or
            // above, fall back to the unrounded number.
            int cardinalIndex = (int)((heading + 23) / 45);
            if (cardinalIndex >= 0 && cardinalIndex <= 8)
                return string.Format("{0} ({1})", Math.Round(heading, 2), cardinals[cardinalIndex].ToUpper());

            return string.Format("{0}", heading);
        }
        public static string GetSpeedMilesPerHour(SySpeedUnits speedUnits, double speed)
        {
            // MetersPerSecond and KiloMetersPerHour are scaled to miles per hour; any other unit
            // is taken as already in mph.
            switch (speedUnits)
            {
                case SySpeedUnits.MetersPerSecond:
                    speed = speed * 2.236936;
                    break;
                case SySpeedUnits.KiloMetersPerHour:
                    speed = speed * 0.62137;
                    break;
            }

            // Zero or negative speeds return "0" with no unit. Positive values are rounded to two
            // places and formatted with the invariant culture, so the decimal separator is always
            // a dot.
            if (speed > 0)
            {
                return Math.Round(speed, 2).ToString(CultureInfo.InvariantCulture) + " mph";
            }
            return "0";
        }



        /// <summary>
        /// Converts from userUnits to miles; Miles and any unlisted unit pass through unchanged.
        /// Example: 5 kilometers give about 3.107 miles.
        /// </summary>
        public static double GetDistanceInMiles(double dist, SyDistanceUnits userUnits)
        {
            var cDist = dist;
            switch (userUnits)
            {
                case SyDistanceUnits.Kilometers:
                    cDist = cDist / 1.609344;
                    break;
                case SyDistanceUnits.Meters:
                    cDist = cDist / 1609.344;
                    break;
                case SyDistanceUnits.Feet:
                    cDist = cDist / 5280;
                    break;
                case SyDistanceUnits.Yards:
                    cDist = cDist / 1760;
                    break;
            }

            return cDist;
        }

        /// <summary>
        /// Does the reverse of GetDistanceInMiles, scaling a value in miles to userUnits; for
        /// example, 1 mile gives 1609.344 meters.
        /// </summary>
        public static double GetDistanceInUserUnits(double unc, SyDistanceUnits userUnits)
        {
            var cUncertainty = unc;
            switch (userUnits)
            {
                case SyDistanceUnits.Kilometers:
                    cUncertainty = cUncertainty * 1.609344;
                    break;
                case SyDistanceUnits.Meters:
                    cUncertainty = cUncertainty * 1609.344;
                    break;
                case SyDistanceUnits.Feet:
                    cUncertainty = cUncertainty * 5280;
                    break;
                case SyDistanceUnits.Yards:
                    cUncertainty = cUncertainty * 1760;
                    break;
            }

            return cUncertainty;
        }

        public static SyDistanceUnits GetDistanceUnits(string unitsStr)
        {
            // Matching ignores case, and any unrecognized string defaults to Miles.
            switch (unitsStr.ToLower())
            {
                case "kilometers":
                    return SyDistanceUnits.Kilometers;
                case "meters":
                    return SyDistanceUnits.Meters;
                case "feet":
                    return SyDistanceUnits.Feet;
                case "yards":
                    return SyDistanceUnits.Yards;
                case "miles":
                    return SyDistanceUnits.Miles;
                default:
                    return SyDistanceUnits.Miles;
            }
        }

        /// <summary>
        /// Calculates the line between two latlngs (geodesic) and returns the distance(Miles) 
        /// </summary>
        public static double Distance(double lat1, double lng1, double lat2, double lng2)
        {
            // MapPoint takes X then Y, so longitude is passed first.
            MapPoint p1 = new MapPoint(lng1, lat1);
            MapPoint p2 = new MapPoint(lng2, lat2);
            PointCollection paths = new PointCollection() { p1, p2 };

            Polyline polyline = new Polyline();
            // WKID 4326 marks the coordinates as geographic WGS84 degrees, which Geodesic.Length
            // uses to measure over the ellipsoid.
            polyline.SpatialReference = new SpatialReference(4326);
            polyline.Paths = new ObservableCollection<PointCollection>() { paths };

            // The factor scales the geodesic length to miles, as the summary states.
            return Geodesic.Length(polyline) * 0.000621371192;
        }

        /// <summary>
        /// Calculates the line between two latlngs and returns its midpoint
        /// </summary>
        public static SyLatLng MidPoint(double lat1, double lng1, double lat2, double lng2)
        {
            MapPoint p1 = new MapPoint(lng1, lat1);
            MapPoint p2 = new MapPoint(lng2, lat2);
            PointCollection paths = new PointCollection() { p1, p2 };

            Polyline polyline = new Polyline();
            polyline.SpatialReference = new SpatialReference(4326);
            polyline.Paths = new ObservableCollection<PointCollection>() { paths };

            // This midpoint comes from GeometryExtension, which interpolates linearly in degrees,
            // so over long distances it can differ from the geodesic midpoint.
            MapPoint mp = polyline.MidPoint();
            SyLatLng ll = new SyLatLng() { Lat = mp.Y, Lng = mp.X };
            return ll;
        }

        public static double DistanceToDegrees(double distance)
        {
            // Takes the distance divided by 3956 as an angle in radians and converts it to
            // degrees.
            return ToDegrees(distance / 3956);
        }

        public static bool IsMapPointInstalled()
        {
            // Only the current user's hive is checked.
            var currentUser = Registry.CurrentUser;
            // Only the existence of the subkey is tested; none of its values are read.
            var mapPointKey = currentUser.OpenSubKey(@"Software\Microsoft\MapPoint");
            if (mapPointKey == null) return false;

            return true;
        }



        public static SyPolygonOptions GetPgOptions(SyCircleOptions cOptions, double numberOfPoints)
        {
            SyPolygonOptions pgCircle = new SyPolygonOptions();
            pgCircle.WayPoints = new List<SyLatLng>();

            // mn2rad is the radius as degrees of latitude: Radius over 3959, converted from
            // radians to degrees. mn1rad stretches it by 1/cos(latitude) because degrees of
            // longitude shrink away from the equator, so it grows sharply as the latitude nears
            // ±90.
            double mn2rad = cOptions.Radius / 3959.0 * r_2_d;
            double mn1rad = mn2rad / Math.Cos(cOptions.Lat * d_2_r);
            double c1 = Math.PI * 2 / numberOfPoints;

            // The loop includes i == numberOfPoints, so the last point repeats the first and
            // closes the ring. Example: numberOfPoints = 4 gives five points at 0, 90, 180, 270
            // and 360 degrees, that is east, north, west, south and east again.
            for (int i = 0; i <= numberOfPoints; i++)
            {
                double c = c1 * i;
                SyLatLng pt = new SyLatLng()
                {
                    Lng = cOptions.Lng + Math.Cos(c) * mn1rad,
                    Lat = cOptions.Lat + Math.Sin(c) * mn2rad
                };

                pgCircle.WayPoints.Add(pt);
            }
            pgCircle.LineForeColor = cOptions.LineForeColor;
            pgCircle.FillOpacity = cOptions.FillOpacity;
            pgCircle.FillForeColor = cOptions.FillForeColor;
            pgCircle.Text = cOptions.Text;
            pgCircle.LineWeight = cOptions.LineWeight;
            return pgCircle;
        }

        /// <summary>
        /// Pads the frame by a fraction of its span that depends on the map type: a quarter for
        /// MapPoint, Esri and custom maps, a tenth for Bing, and a hundredth for Google. Top and
        /// bottom move by the fraction of the left-right span, and left and right by the fraction
        /// of the top-bottom span. Example with Esri: Tp 41, Bm 40, Lt -75 and Rt -73 give LatSpace
        /// 0.5 and LngSpace 0.25, so the edges become 41.5, 39.5, -75.25 and -72.75.
        /// </summary>
        public static AdjustedFrame Adjust(MapFrame outline, SyMapType mapType)
        {
            double LatSpace = 0;
            double LngSpace = 0;

            switch (mapType)
            {
                case SyMapType.MapPointMaps:
                case SyMapType.EsriMaps:
                case SyMapType.CustomMaps:
                    LatSpace = (outline.Rt - outline.Lt) / 4.0;
                    LngSpace = (outline.Tp - outline.Bm) / 4.0;
                    break;
                case SyMapType.BingMaps:
                    LatSpace = (outline.Rt - outline.Lt) / 10.0;
                    LngSpace = (outline.Tp - outline.Bm) / 10.0;
                    break;
                case SyMapType.GoogleMaps:
                case SyMapType.GoogleEarth:
                    // div by 100 instead of div by 10 because Google
                    // map mouse controls are so sensitive that it
                    // can't handle a 5 mile radius.  This lets it
                    // zoom out 10X to the 50 mile radius that Google requires.
                    LatSpace = (outline.Rt - outline.Lt) / 100.0;
                    LngSpace = (outline.Tp - outline.Bm) / 100.0;
                    break;
            }

            // A zero span, as for a single point or a map type missing from the switch, still gets
            // a 0.001 margin, so the frame keeps some area.
            if (LatSpace == 0)
            {
                LatSpace += .001;
            }
            if (LngSpace == 0)
            {
                LngSpace += .001;
            }

            AdjustedFrame adjustFrame = new AdjustedFrame();
            adjustFrame.xtop = outline.Tp + LatSpace;
            // Latitudes are clamped to [-90, 90] here, and longitudes to [-180, 180] below.
            adjustFrame.xtop = adjustFrame.xtop > 90 ? 90 : adjustFrame.xtop;
            adjustFrame.xtop = adjustFrame.xtop < -90 ? -90 : adjustFrame.xtop;
            adjustFrame.xbottom = outline.Bm - LatSpace;
            adjustFrame.xbottom = adjustFrame.xbottom < -90 ? -90 : adjustFrame.xbottom;
            adjustFrame.xbottom = adjustFrame.xbottom > 90 ? 90 : adjustFrame.xbottom;
            adjustFrame.yleft = outline.Lt - LngSpace;
            adjustFrame.yleft = adjustFrame.yleft < -180 ? -180 : adjustFrame.yleft;
            adjustFrame.yleft = adjustFrame.yleft > 180 ? 180 : adjustFrame.yleft;
            adjustFrame.yright = outline.Rt + LngSpace;
            adjustFrame.yright = adjustFrame.yright > 180 ? 180 : adjustFrame.yright;
            adjustFrame.yright = adjustFrame.yright < -180 ? -180 : adjustFrame.yright;
            return adjustFrame;
        }

        /// <summary>
        /// Widens outline in place so it contains the point. A null outline is first replaced by a
        /// new MapFrame, which the caller receives through ref.
        /// </summary>
        public static void AdjustOutline(double lat, double lng, ref MapFrame outline)
        {
            if (outline == null)
            {
                outline = new MapFrame();
            }

            if (lat > outline.Tp)
            {
                outline.Tp = lat;
            }

            if (lat < outline.Bm)
            {
                outline.Bm = lat;
            }

            if (lng > outline.Rt)
            {
                outline.Rt = lng;
            }

            if (lng < outline.Lt)
            {
                outline.Lt = lng;
            }
        }

        public static void AdjustOutlineUncertainty(SyCircleOptions scOptions, ref MapFrame outline)
        {
        }

        /// <summary>
        /// Returns the union of all frames by keeping the highest Tp and Rt and the lowest Bm and
        /// Lt. The start is a new MapFrame, so its initial edges also take part, and an empty
        /// sequence returns it unchanged.
        /// </summary>
        public static MapFrame GetSumArea(IEnumerable<MapFrame> frames)
        {
            MapFrame sOutline = new MapFrame();
            foreach (MapFrame outline in frames)
            {
                if (outline.Tp > sOutline.Tp)
                {
                    sOutline.Tp = outline.Tp;
                }

                if (outline.Bm < sOutline.Bm)
                {
                    sOutline.Bm = outline.Bm;
                }

                if (outline.Rt > sOutline.Rt)
                {
                    sOutline.Rt = outline.Rt;
                }

                if (outline.Lt < sOutline.Lt)
                {
                    sOutline.Lt = outline.Lt;
                }
            }

            return sOutline;
        }

        /// <summary>
        /// Always geocodes through Google. Any exception is logged and null is returned, so callers
        /// must handle null as well as an empty list.
        /// </summary>
        public static List<SyGeoAddress> GetLocationsFromAddress(SyAddress syAddress)
        {
            try
            {
                if (LS.IsDebugging())
                    LS.WriteDebug("Getting location from Google API - " + syAddress);
                return GoogleGeocoding.Geocode(syAddress.ToString());
            }
            catch (Exception ex)
            {
                LS.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Chooses the geocoder by map type; types without a branch return null, and exceptions
        /// from these geocoders are not caught here.
        /// </summary>
        public static List<SyGeoAddress> GetLocationsFromAddress(SyAddress syAddress, SyMapType mapType)
        {
            if (mapType == SyMapType.MapPointMaps)
            {
                if (LS.IsDebugging())
                    LS.WriteDebug("Getting location from Mappoint API - " + syAddress);
                // The MapPoint map is fetched once and reused for later lookups until CleanUp
                // returns it.
                if (m_map == null)
                    m_map = MapPointMapping.GetMap();
                // The house number and street are joined into a single street line for the
                // MapPoint lookup.
                return new List<SyGeoAddress>(m_map.GetGeoAddressFromAddress(
                    syAddress.HouseNo + " " + syAddress.Street, syAddress.City, syAddress.State, syAddress.ZipCode, syAddress.Country));
            }
            else if (mapType == SyMapType.GoogleMaps)
            {
                if (LS.IsDebugging())
                    LS.WriteDebug("Getting location from Google API - " + syAddress);
                return GoogleGeocoding.Geocode(syAddress.ToString());
            }
            else if (mapType == SyMapType.CustomMaps)
            {
                if (LS.IsDebugging())
                    LS.WriteDebug("Getting location from OSM/Nominatim API - " + syAddress);
                return OsmGeocoding.Geocode(syAddress.ToString());
            }
            return null;
        }

        public static void CleanUp()
        {
            // Hands the cached MapPoint map back to MapPointMapping; SingletonSyMap.Deinitialize
            // calls this.
            MapPointMapping.ReturnMap(m_map);
        }
    }
}
