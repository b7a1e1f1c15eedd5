// Stand-in for Microsoft MapPoint (COM Interop.MapPoint / AxInterop.MapPoint): a map that keeps its
// pushpins and symbols in memory; it has no street data, so address searches find nothing.
using System.Collections.Generic;
using System.Windows.Forms;

namespace MapPoint
{
    public enum GeoMapRegion { geoMapNorthAmerica = 1 }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
    }

    public class Pushpin
    {
        public string Name { get; set; }
        public Location Location { get; set; }
        public short Symbol { get; set; }
    }

    public class Shape
    {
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
            Symbol s = new Symbol { ID = (short)(256 + Count), Name = System.IO.Path.GetFileNameWithoutExtension(fileName) };
            base.Add(s);
            return s;
        }
    }

    public class Map
    {
        public bool Saved { get; set; }
        public double Altitude { get; set; }
        public List<Pushpin> Pushpins { get; } = new List<Pushpin>();
        public Symbols Symbols { get; } = new Symbols();

        public Location GetLocation(double latitude, double longitude, double altitude)
        {
            return new Location { Latitude = latitude, Longitude = longitude, Altitude = altitude };
        }

        public Pushpin AddPushpin(Location location, string name)
        {
            Pushpin p = new Pushpin { Location = location, Name = name };
            Pushpins.Add(p);
            return p;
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
    public class AxMappointControl : Control
    {
        public MapPoint.Map ActiveMap { get; private set; }

        public MapPoint.Map NewMap(MapPoint.GeoMapRegion region)
        {
            ActiveMap = new MapPoint.Map();
            return ActiveMap;
        }
    }
}
