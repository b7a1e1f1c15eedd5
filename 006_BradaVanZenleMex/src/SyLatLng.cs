namespace BradaVan.ZenleMex
{
    /// <summary>A point in degrees: Lat north, Lng east.</summary>
    public class SyLatLng
    {
        public double Lat;
        public double Lng;

        public SyLatLng()
        {
        }

        public SyLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }
    }
}
