using System.IO;

namespace BradaVan.ZenleMex.Properties
{
    /// <summary>The map pages, embedded from src/Resources/*.html.</summary>
    internal static class Resources
    {
        internal static string GoogleMaps => Read("GoogleMaps.html");
        internal static string GoogleEarth123 => Read("GoogleEarth123.html");
        internal static string BingMaps => Read("BingMaps.html");
        internal static string ArcGISMaps => Read("ArcGISMaps.html");

        private static string Read(string name)
        {
            using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("BradaVan.ZenleMex.Resources." + name))
            using (StreamReader r = new StreamReader(s))
                return r.ReadToEnd();
        }
    }
}
