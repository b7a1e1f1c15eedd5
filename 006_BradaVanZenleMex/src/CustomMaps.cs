using System.Collections.Generic;
using System.Linq;

namespace BradaVan.ZenleMex
{
    /// <summary>The custom/OSM tile engine: the Esri engine showing {Custom_BaseUrl}/{z}/{x}/{y}.png tiles, geocoding through OSM Nominatim.</summary>
    public class CustomMaps : ArcGISMaps
    {
        public CustomMaps()
        {
            MapType = SyMapType.CustomMaps;
        }

        public override void SetHostingControl(ArcGISMapsWpf arcGisMapsWpf = null)
        {
            base.SetHostingControl(arcGisMapsWpf ?? new CustomMapsWpf());
        }

        public override List<SyGeoAddress> GetLocationsFromAddress(string address) { return OsmGeocoding.Geocode(address); }
        public override List<SyGeoAddress> GetLocationsFromAddress(SyAddress a) { return OsmGeocoding.Geocode(a.ToString()); }
        public override SyGeoAddress GetTopLocationFromAddress(string address) { return GetLocationsFromAddress(address).FirstOrDefault(); }
        public override SyGeoAddress GetTopLocationFromAddress(SyAddress a) { return GetLocationsFromAddress(a).FirstOrDefault(); }
    }
}
