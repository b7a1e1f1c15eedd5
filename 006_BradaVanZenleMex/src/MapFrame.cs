/*
 * Geographic bounding boxes plus the option and handle types for shapes drawn on a map. MapFrame
 * keeps four edges in degrees: longitude for left and right, latitude for top and bottom. Include
 * grows it, so a box can be built by starting from the empty default and including each shape in
 * turn. Each shape pairs an options object with a dictionary of render objects keyed by MapConfig,
 * and reports its extent through the internal Outline property. Pushpin options also turn their
 * note text into balloon HTML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace BradaVan.ZenleMex
{
    public class MapFrame
    {
        /// <summary>
        /// The defaults are inverted, with left above right and top below bottom, so the default
        /// frame is empty. The first Include of a point strictly inside ±89 latitude and ±179
        /// longitude moves all four edges onto it: Include(10, 20) gives Lt = Rt = 20 and Tp = Bm =
        /// 10.
        /// </summary>
        public double Lt = 179, Rt = -179, Tp = -89, Bm = 89;

        public MapFrame()
        {
        }

        /// <summary>
        /// Arguments are longitudes for Left and Right and latitudes for Top and Bottom, in that
        /// order.
        /// </summary>
        public MapFrame(double Left, double Right, double Top, double Bottom)
        {
            Lt = Left; Rt = Right; Tp = Top; Bm = Bottom;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Value equality by exact double comparison of all four edges; null or an object of
        /// another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            MapFrame mapFrame = obj as MapFrame;
            if (mapFrame == null) return false;
            return mapFrame.Tp == Tp && mapFrame.Bm == Bm && mapFrame.Lt == Lt && mapFrame.Rt == Rt;
        }

        /// <summary>
        /// All comparisons are strict, so a point on an edge counts as outside and a zero-size
        /// frame contains nothing. It also expects Tp &gt; Bm and Rt &gt; Lt, so the inverted
        /// default frame contains no point. Example: Lt 0, Rt 10, Bm 0, Tp 10 contains (5, 5) but
        /// not (10, 5).
        /// </summary>
        public bool IsWithin(double lat, double lng)
        {
            return (lat < Tp && lat > Bm && lng < Rt && lng > Lt);
        }

        public double CenterLat
        {
            get
            {
                // Measured down from the top edge: Tp 10 and Bm 0 give Height 10 and a center of
                // 5, which is the midpoint when Tp is the larger value.
                return Tp - Height / 2;
            }
        }

        public double CenterLng
        {
            get
            {
                // Lt -10 and Rt 30 give Width 40 and a center of 10.
                return Lt + Width / 2;
            }
        }

        /// <summary>
        /// Plain absolute difference of the edges with no wrap at ±180, so Lt 170 and Rt -170 give
        /// 340.
        /// </summary>
        public double Width
        {
            get
            { return Math.Abs(this.Rt - this.Lt); }
        }

        public double Height
        {
            get { return Math.Abs(this.Tp - this.Bm); }
        }

        /// <summary>
        /// Each edge is tested on its own, so one call may move two edges, and a point already
        /// inside leaves the frame unchanged.
        /// </summary>
        public void Include(double lat, double lng)
        {
            if (lat > Tp) Tp = lat;
            if (lat < Bm) Bm = lat;
            if (lng > Rt) Rt = lng;
            if (lng < Lt) Lt = lng;
        }



        public void Include(SyCircleOptions scOptions)
        {
            // SyMapHelper turns the radius into degrees, and the same offset is used for latitude
            // and longitude, which gives a square around the center.
            double radiusDegree = SyMapHelper.DistanceToDegrees(scOptions.Radius);

            double lat1 = scOptions.Lat - radiusDegree;
            double lng1 = scOptions.Lng - radiusDegree;
            double lat2 = scOptions.Lat + radiusDegree;
            double lng2 = scOptions.Lng + radiusDegree;
                    
            // Two opposite corners are enough because Include widens each axis independently. A
            // center of (10, 20) with 0.5 degrees adds (9.5, 19.5) and (10.5, 20.5).
            Include(lat1, lng1);
            Include(lat2, lng2);
        }
    }


    class WebArrow
    {
        public object Polyline, Pushpin;
        public WebArrow(object polyline, object pushpin)
        {
            Polyline = polyline;
            Pushpin = pushpin;
        }
    }

    public class SyMapObj
    {
        /// <summary>
        /// The base extent is null; shape classes override it to report their own frame.
        /// </summary>
        internal virtual MapFrame Outline
        {
            get { return null; }
        }
    }

    public class SyMapObjOptions
    {
        /// <summary>
        /// The arrow, circle, polygon and polyline Outline properties read this back unchanged, so
        /// for them it stays null unless a caller sets it. Pushpins fall back to their own
        /// location.
        /// </summary>
        public MapFrame Outline;
        public Guid ID;
        public DrawItemType DrawItemType;
        public string Name;
        public uint SenderID;
        public string SenderName;
        public SySenderType SenderType;
        public int ZIndex;
    }

    public class SyArrow : SyMapObj
    {
        internal System.Collections.Generic.Dictionary<MapConfig, object> ArrowObj;
        public SyArrowOptions Options;

        internal SyArrow(System.Collections.Generic.Dictionary<MapConfig, object> arrowObj, SyArrowOptions options)
        {
            ArrowObj = arrowObj;
            this.Options = options;
        }

        internal override MapFrame Outline
        {
            get
            {
                return Options.Outline;
            }
        }
    }
    public class SyArrowOptions : SyMapObjOptions
    {
        public List<SyLatLng> WayPoints;
        /// <summary>
        /// Arrows draw both line and fill unless these are turned off, while circles and polygons
        /// leave fill off by default.
        /// </summary>
        public bool LineVisible = true;
        public Color LineForeColor;
        public double LineOpacity;
        public int LineWeight;
        public bool FillVisible = true;
        public Color FillForeColor;
        public double FillOpacity;
        public int ColorIndex;
        public string ImageKey;

        /// <summary>
        /// for action text
        /// </summary>
        public string Text;
    }

    public class SyCircle : SyMapObj
    {
        internal System.Collections.Generic.Dictionary<MapConfig, object> CircleObj;
        public SyCircleOptions Options;

        internal SyCircle(System.Collections.Generic.Dictionary<MapConfig, object> circle, SyCircleOptions options)
        {
            CircleObj = circle;
            this.Options = options;
        }

        internal override MapFrame Outline
        {
            get
            {
                return Options.Outline;
            }
        }
    }
    public class SyCircleOptions : SyMapObjOptions
    {
        public double Lat;
        public double Lng;
        public double Radius;
        public bool LineVisible = true;
        public Color LineForeColor;
        public double LineOpacity;
        public int LineWeight;
        public bool FillVisible;
        public Color FillForeColor;
        public double FillOpacity;
        /// <summary>
        /// for action circle 
        /// </summary>
        public double Lat2;
        public double Lng2;
        public string Text = "";
    }

    public class SyPolygon : SyMapObj
    {
        internal System.Collections.Generic.Dictionary<MapConfig, object> PolygonObj;
        public SyPolygonOptions Options;
        internal SyPolygon(System.Collections.Generic.Dictionary<MapConfig, object> polygonObj, SyPolygonOptions options)
        {
            PolygonObj = polygonObj;
            this.Options = options;
        }

        internal override MapFrame Outline
        {
            get
            {
               return Options.Outline;
            }
        }
    }

    public class SyPolygonOptions : SyMapObjOptions
    {
        public List<SyLatLng> WayPoints;
        public bool LineVisible = true;
        public Color LineForeColor;
        public double LineOpacity;
        public int LineWeight;
        public bool FillVisible;
        /// <summary>
        /// The fill color starts as Color.Transparent rather than the empty Color default.
        /// </summary>
        public Color FillForeColor = Color.Transparent;
        public double FillOpacity;

        public string Text = "";
    }

    public class SyPolyline : SyMapObj
    {
        internal System.Collections.Generic.Dictionary<MapConfig, object> PolylineObj;
        public SyPolylineOptions Options;

        internal SyPolyline(System.Collections.Generic.Dictionary<MapConfig, object> polylineObj, SyPolylineOptions options)
        {
            PolylineObj = polylineObj;
            this.Options = options;
        }

        internal override MapFrame Outline
        {
            get
            {
               return Options.Outline;
            }
        }       
    }

    public class SyPushpin : SyMapObj
    {
        internal System.Collections.Generic.Dictionary<MapConfig, object> PushpinObjs;
        public SyPushpinOptions Options;

        internal SyPushpin(System.Collections.Generic.Dictionary<MapConfig, object> pushpinObj, SyPushpinOptions options)
        {
            PushpinObjs = pushpinObj;
            this.Options = options;
        }

        internal override MapFrame Outline
        {
            get
            {
                // Without a stored outline, the pin reports a zero-size frame at its own point,
                // built fresh on each read. The argument order is longitude, longitude, latitude,
                // latitude. Under IsWithin's strict test, such a frame contains no point.
                return Options.Outline == null ? new MapFrame(Options.Lng, Options.Lng, Options.Lat, Options.Lat) : Options.Outline;
            }
        }

      
    
    }

    
    public class SyPushpinOptions : SyMapObjOptions
    {
        public string Title = "";
        public string TitleHtml = "";
        public string Note = "";
        public string NoteHtml = "";
        public bool SetBalloonState = true;
        public bool GoogleStreetViewMe = true;
        public SyBalloonState BalloonState;
        public string ImageKey;
        public string Layer;
        public double Lat;
        public double Lng;
        public double Uncertainty;
        public double Angle;
        public bool AngleValid;
        public double Speed;
        public bool SpeedValid;
        public SySpeedUnits SpeedUnits;
        public DateTime Time;
        public int ColorIndex;
        public Color Color;
        public bool IsVisible;

        public List<NoteItems> NoteObject;

        /// <summary>
        /// We should use this function to convert note to note html so this parser will be used everywhere and it's easier to maintain.
        /// </summary>
        public void UpdateNoteHtml()
        {
            // The note is HTML-encoded first, so markup typed into it is escaped and only the tags
            // inserted below take effect.
            string s = System.Net.WebUtility.HtmlEncode(this.Note);
            // Backspace characters mark bold text. The code puts <b> before the first marker and
            // </b> before the last, then removes every marker. "a\bX\bc" becomes "a<b>X</b>c". A
            // single marker gives an empty <b></b> pair, and markers between the first and last
            // are simply dropped.
            if (s.Contains('\b'))
            {
                int n = s.IndexOf("\b");
                s = s.Insert(n, "<b>");

                // This search runs after <b> is inserted, so with one marker it finds that same
                // marker, now three characters later.
                int n2 = s.LastIndexOf("\b");
                if (n2 > -1)
                {
                    s = s.Insert(n2, "</b>");
                }

                s = s.Replace("\b", "");
            }

            // Line breaks become <br/> and spaces become &nbsp;, so the balloon keeps the original
            // spacing.
            this.NoteHtml = "<div id=\"content\"><font size=\"0.5\" face=\"Verdana\">"
                   + s.Replace("\r\n", "<br/>").Replace("\n", "<br/>").Replace(" ", "&nbsp;")
                    + "<br/></font></div>";
        }

        /// <summary>
        /// Image key, a dash and the color index: ImageKey "home2_1" with ColorIndex 5 gives
        /// "home2_1-5". SyMapIcons.ProduceIcons appends the same stem to the icon folder when it
        /// writes the icon files.
        /// </summary>
        public string IconStr
        {
            get { return ImageKey + "-" + ColorIndex; }
        }

        public class NoteItems
        {
            public string label;
            public string value;
            public int fontsize;
        }
    }

    public class SyAddress
    {
        public string HouseNo = "";
        public string Street = "";
        public string City = "";
        public string State = "";
        public string ZipCode = "";
        public string Country = "";

        public override string ToString()
        {
            // Each non-blank part is followed by ", ", except Country; the parts themselves are
            // not trimmed.
            string s = string.Format("{0}{1}{2}{3}{4}{5}",
                string.IsNullOrWhiteSpace(HouseNo) ? "" : HouseNo + ", ",
                string.IsNullOrWhiteSpace(Street) ? "" : Street + ", ",
                string.IsNullOrWhiteSpace(City) ? "" : City + ", ",
                string.IsNullOrWhiteSpace(State) ? "" : State + ", ",
                string.IsNullOrWhiteSpace(ZipCode) ? "" : ZipCode + ", ",
                string.IsNullOrWhiteSpace(Country) ? "" : Country);
            // Trimming and then dropping one trailing comma removes the separator left when
            // Country is blank. City "A" alone gives "A, ", then "A,", and finally "A". If every
            // part is blank, the result is an empty string.
            s = s.Trim();
            if (s.EndsWith(","))
            {
                s = s.Remove(s.Length - 1);
            }
            return s;
        }
    }

    public class SyGeoAddress
    {

        public double Altitude { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string FormattedAddress { get; set; }

        public override string ToString()
        {
            // Latitude, longitude and altitude in that order, with current-culture number
            // formatting; FormattedAddress is not included.
            return string.Format("{0}, {1}, {2}", Latitude, Longitude, Altitude);
        }
    }


    public static class SyMapConstants
    {
        /// <summary>
        /// Unlike the rest, this is a static field rather than a const, so it can be reassigned at
        /// run time.
        /// </summary>
        public static string Email = "email_big_1";

        /// <summary>
        /// Icon image keys, several of which share one value. The Big and plain device keys are
        /// identical. DefaultIcon, DefaultDrawIcon, DrawPushpinIcon and DeviceLocation all name the
        /// same image, as do Circle and Circle22.
        /// </summary>
        public const string DeviceBigCalendar = "calendar_black_1";
        public const string DeviceBigDataFile = "file_doc_black_1";
        public const string DeviceBigLocation = "location_point_black_1";
        public const string DeviceBigNotes = "edit_black_1";
        public const string DeviceBigMessages = "comments_black_1";
        public const string DeviceBigMobileCard = "sim-card_1";

        public const string DeviceCalendar = "calendar_black_1";
        public const string DeviceDataFile = "file_doc_black_1";
        public const string DeviceLocation = "location_point_black_1";
        public const string DeviceNotes = "edit_black_1";
        public const string DeviceMessages = "comments_black_1";
        public const string DeviceMobileCard = "sim-card_1";

        public const string House = "home2_1";
        public const string Celltower = "antenna_black2";
        public const string CelltowerStartEnd = "cell tower_SE_2";
        public const string CelltowerStart = "cell tower_S_2";
        public const string CelltowerEnd = "cell tower_E_2";
        public const string ClientCircle = "track_client_target red";
        public const string Circle = "track_circle_1";
        public const string Historical = "history_1";
        public const string Circle22 = "track_circle_1";
        public const string DefaultIcon = "location_point_black_1";
        public const string DefaultDrawIcon = "location_point_black_1";
        public const string DrawPushpinIcon = "location_point_black_1";
        public const string FixedCamera = "camera_fixed1";

        #region Esrimaps

        /// <summary>
        /// Base service endpoints of the Esri online street, imagery and topographic map layers.
        /// </summary>
        public const string EsriOnlineStreetMapUrl = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Street_Map/MapServer";
        public const string EsriOnlineImageMapUrl = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Imagery/MapServer";
        public const string EsriOnlineTopoUrl = "http://services.arcgisonline.com/ArcGIS/rest/services/World_Topo_Map/MapServer";
        #endregion


    }
}
