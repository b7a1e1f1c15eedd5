// Stand-in for Microsoft MapPoint (COM Interop.MapPoint / AxInterop.MapPoint): a map that keeps its
// pushpins, shapes and symbols in memory and a view (centre and altitude) mapped linearly onto the
// control; it has no street data, so address searches find nothing and it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MapPoint
{
    public enum GeoMapRegion { geoMapNorthAmerica = 1 }
    public enum GeoBalloonState { geoNoBalloon, geoDisplayBalloon }
    public enum GeoZOrderCmd { geoBringToFront, geoSendToBack, geoBringInFrontOfRoads, geoSendBehindRoads }
    public enum GeoAutoShapeType { geoShapeRectangle, geoShapeOval, geoShapeRadius }

    public class Location
    {
        internal Map Map;
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }

        /// <summary>Centres the map here at this altitude.</summary>
        public void GoTo()
        {
            Map.SetView(Latitude, Longitude, Altitude);
        }
    }

    public class Pushpin
    {
        internal Map Map;
        public string Name { get; set; }
        public string Note { get; set; }
        public Location Location { get; set; }
        public short Symbol { get; set; }
        public GeoBalloonState BalloonState { get; set; }
        public void Select() { Map.Select(this); }
        public void Delete() { Map.Pushpins.Remove(this); }
    }

    public class LineFormat
    {
        public int ForeColor { get; set; }
        public int Weight { get; set; }
        public bool Visible { get; set; } = true;
        public bool BeginArrowhead { get; set; }
        public bool EndArrowhead { get; set; }
    }

    public class FillFormat
    {
        public int ForeColor { get; set; }
        public bool Visible { get; set; }
    }

    public class Shape
    {
        internal Map Map;
        public LineFormat Line { get; } = new LineFormat();
        public FillFormat Fill { get; } = new FillFormat();
        public string Text { get; set; }
        public bool SizeVisible { get; set; }
        public Location Location { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public object Vertices { get; set; }
        public GeoZOrderCmd ZOrderPosition { get; private set; }
        public void ZOrder(GeoZOrderCmd cmd) { ZOrderPosition = cmd; }
        public void Select() { Map.Select(this); }
        public void Delete() { Map.ShapeList.Remove(this); }
    }

    public class Shapes : IEnumerable
    {
        private readonly Map _map;
        internal Shapes(Map map) { _map = map; }

        public Shape AddPolyline(Location[] vertices)
        {
            var s = new Shape { Map = _map, Vertices = vertices };
            _map.ShapeList.Add(s);
            return s;
        }

        public Shape AddShape(GeoAutoShapeType type, Location center, double width, double height)
        {
            var s = new Shape { Map = _map, Location = center, Width = width, Height = height };
            _map.ShapeList.Add(s);
            return s;
        }

        /// <summary>Enumerates a copy, so shapes can be deleted while enumerating.</summary>
        public IEnumerator GetEnumerator() { return new List<Shape>(_map.ShapeList).GetEnumerator(); }
    }

    public class Symbol
    {
        public short ID { get; set; }
        public string Name { get; set; }
    }

    public class Symbols : List<Symbol>
    {
        /// <summary>Adds a custom symbol from an image file; custom ids start at 256.</summary>
        public Symbol Add(string fileName)
        {
            Symbol s = new Symbol { ID = (short)(256 + Count), Name = Path.GetFileNameWithoutExtension(fileName) };
            base.Add(s);
            return s;
        }
    }

    public class Map
    {
        private readonly AxMapPoint.AxMappointControl _control;
        private double _lat = 39, _lng = -98;

        internal Map(AxMapPoint.AxMappointControl control)
        {
            _control = control;
            Shapes = new Shapes(this);
        }

        internal List<Shape> ShapeList { get; } = new List<Shape>();
        public List<Pushpin> Pushpins { get; } = new List<Pushpin>();
        public Shapes Shapes { get; }
        public Symbols Symbols { get; } = new Symbols();
        public bool Saved { get; set; }
        /// <summary>Viewing altitude in miles; the view spans Altitude / 69 degrees of latitude.</summary>
        public double Altitude { get; set; } = 5592;
        public int Width => _control.Width;
        public int Height => _control.Height;

        public Location GetLocation(double latitude, double longitude, double altitude)
        {
            return new Location { Map = this, Latitude = latitude, Longitude = longitude, Altitude = altitude };
        }

        public Pushpin AddPushpin(Location location, string name)
        {
            Pushpin p = new Pushpin { Map = this, Location = location, Name = name };
            Pushpins.Add(p);
            return p;
        }

        private double Span => Altitude / 69.0;

        public Location XYToLocation(int x, int y)
        {
            return GetLocation(_lat + (Height / 2.0 - y) / Math.Max(1, Height) * Span, _lng + (x - Width / 2.0) / Math.Max(1, Width) * Span, Altitude);
        }

        /// <summary>Great-circle distance in miles.</summary>
        public double Distance(Location a, Location b)
        {
            double la1 = a.Latitude * Math.PI / 180, la2 = b.Latitude * Math.PI / 180, dlo = (b.Longitude - a.Longitude) * Math.PI / 180;
            double h = Math.Pow(Math.Sin((la2 - la1) / 2), 2) + Math.Cos(la1) * Math.Cos(la2) * Math.Pow(Math.Sin(dlo / 2), 2);
            return 2 * 3958.8 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>The location whose view holds all the given ones.</summary>
        public Location Union(Location[] locations)
        {
            double top = -90, bottom = 90, left = 180, right = -180;
            foreach (Location l in locations)
            {
                top = Math.Max(top, l.Latitude); bottom = Math.Min(bottom, l.Latitude);
                right = Math.Max(right, l.Longitude); left = Math.Min(left, l.Longitude);
            }
            return GetLocation((top + bottom) / 2, (left + right) / 2, Math.Max(1, Math.Max(top - bottom, right - left)) * 69.0);
        }

        public void ZoomIn() { SetView(_lat, _lng, Altitude / 2); }
        public void ZoomOut() { SetView(_lat, _lng, Altitude * 2); }

        internal void SetView(double lat, double lng, double altitude)
        {
            _lat = lat; _lng = lng; Altitude = altitude;
            _control.OnAfterViewChange();
        }

        internal void Select(object item)
        {
            _control.OnSelectionChange(item);
        }

        /// <summary>Puts a picture of the map control on the clipboard.</summary>
        public void CopyMap()
        {
            using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                _control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                Clipboard.SetImage(bmp);
            }
        }

        public List<Location> FindAddressResults(string street, string city, string otherCity, string region, string postalCode, string country)
        {
            return new List<Location>();
        }

        public List<Location> FindResults(string text)
        {
            return new List<Location>();
        }
    }
}

namespace AxMapPoint
{
    public class _IMappointCtrlEvents_SelectionChangeEvent { public object pNewSelection; public object pOldSelection; }
    public class _IMappointCtrlEvents_BeforeDblClickEvent { public bool cancel; public int x; public int y; }
    public class _IMappointCtrlEvents_MouseDownEvent { public int button; public int shift; public int x; public int y; }
    public class _IMappointCtrlEvents_MouseMoveEvent { public int button; public int shift; public int x; public int y; }
    public delegate void _IMappointCtrlEvents_SelectionChangeEventHandler(object sender, _IMappointCtrlEvents_SelectionChangeEvent e);
    public delegate void _IMappointCtrlEvents_BeforeDblClickEventHandler(object sender, _IMappointCtrlEvents_BeforeDblClickEvent e);
    public delegate void _IMappointCtrlEvents_MouseDownEventHandler(object sender, _IMappointCtrlEvents_MouseDownEvent e);
    public delegate void _IMappointCtrlEvents_MouseMoveEventHandler(object sender, _IMappointCtrlEvents_MouseMoveEvent e);

    public class AxMappointControl : Control
    {
        public MapPoint.Map ActiveMap { get; private set; }
        public event EventHandler AfterViewChange;
        public event _IMappointCtrlEvents_SelectionChangeEventHandler SelectionChange;
        public event _IMappointCtrlEvents_BeforeDblClickEventHandler BeforeDblClick;
        public event _IMappointCtrlEvents_MouseDownEventHandler MouseDownEvent;
        public event _IMappointCtrlEvents_MouseMoveEventHandler MouseMoveEvent;

        public MapPoint.Map NewMap(MapPoint.GeoMapRegion region)
        {
            ActiveMap = new MapPoint.Map(this);
            return ActiveMap;
        }

        /// <summary>Saves the pushpins as lines "name|latitude|longitude".</summary>
        public void SaveMapAs(string fileName)
        {
            var lines = ActiveMap.Pushpins.ConvertAll(p => p.Name + "|" + p.Location.Latitude + "|" + p.Location.Longitude);
            File.WriteAllLines(fileName, lines);
            ActiveMap.Saved = true;
        }

        internal void OnAfterViewChange() { AfterViewChange?.Invoke(this, EventArgs.Empty); }
        internal void OnSelectionChange(object item) { SelectionChange?.Invoke(this, new _IMappointCtrlEvents_SelectionChangeEvent { pNewSelection = item }); }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseDownEvent?.Invoke(this, new _IMappointCtrlEvents_MouseDownEvent { button = (int)e.Button, x = e.X, y = e.Y });
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseMoveEvent?.Invoke(this, new _IMappointCtrlEvents_MouseMoveEvent { button = (int)e.Button, x = e.X, y = e.Y });
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            BeforeDblClick?.Invoke(this, new _IMappointCtrlEvents_BeforeDblClickEvent { x = e.X, y = e.Y });
        }
    }
}
