namespace BradaVan.ZenleMex
{
    /// <summary>"location" of a Google geocoding result; numbers are read as text.</summary>
    public class location
    {
        public string lat { get; set; }
        public string lng { get; set; }
    }

    public class address_component
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public string[] types { get; set; }
    }
}
