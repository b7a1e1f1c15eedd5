extern alias MapPointStub;
using System.Collections.Generic;
using MapPointStub::AxMapPoint;
using MapPointStub::MapPoint;

namespace BradaVan.ZenleMex
{
    /// <summary>A MapPoint control kept in MapPointMapping's pool between uses.</summary>
    public class PooledMap
    {
        public AxMappointControl MapPointControl = new AxMappointControl();
        public bool IsNew;

        public void Close()
        {
            MapPointControl.Dispose();
        }

        /// <summary>Removes the pushpins a user of the pooled map left behind.</summary>
        public void Clear()
        {
            MapPointControl.ActiveMap?.Pushpins.Clear();
        }

        /// <summary>Id of the symbol made from icon file &lt;name&gt;.bmp in the map resources folder, added on first use.</summary>
        public short GetSymbolID(string name)
        {
            Symbols symbols = MapPointControl.ActiveMap.Symbols;
            Symbol s = symbols.Find(x => x.Name == name) ?? symbols.Add(System.IO.Path.Combine(SyMapFiles.FpIcons, name + ".bmp"));
            return s.ID;
        }

        public SyGeoAddress[] GetGeoAddressFromAddress(string street, string city, string state, string zip, string country)
        {
            return ToGeoAddresses(MapPointControl.ActiveMap.FindAddressResults(street, city, "", state, zip, country));
        }

        public SyGeoAddress[] GetGeoAddressFromAddress(string address)
        {
            return ToGeoAddresses(MapPointControl.ActiveMap.FindResults(address));
        }

        private static SyGeoAddress[] ToGeoAddresses(List<Location> found)
        {
            return found.ConvertAll(l => new SyGeoAddress { Latitude = l.Latitude, Longitude = l.Longitude, Altitude = l.Altitude }).ToArray();
        }
    }
}
