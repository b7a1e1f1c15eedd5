using System.Linq;

namespace BradaVan.ZenleMex.Config
{
    /// <summary>The options of a map (Esri: map type and service address); options with a list of valid settings get a choice.</summary>
    public class SyMapConfigProperties : OptionsWindow
    {
        public MapConfig Config { get; }

        public SyMapConfigProperties(MapConfig config) : base(config.Name + " options")
        {
            Config = config;
            foreach (MapOptions key in config.Options.Keys.ToList())
            {
                MapOptions k = key;
                if (config.AllValidOptionSettings.ContainsKey(k))
                    AddChoice(k.ToString(), config.AllValidOptionSettings[k], config.Options[k], v => config.Options[k] = v);
                else
                    AddText(k.ToString(), config.Options[k], v => config.Options[k] = v);
            }
        }
    }

    public class GoogleEarthOptions : OptionsWindow
    {
        public GoogleEarthOptions(MapConfig config) : base("Google Earth options")
        {
            AddText("Imagery base URI", config.Options[MapOptions.GoogleEarth_Uri], v => config.Options[MapOptions.GoogleEarth_Uri] = v);
        }
    }

    public class CustomMapOptions : OptionsWindow
    {
        public CustomMapOptions(MapConfig config) : base("Custom map options")
        {
            AddText("Tile base URL", config.Options[MapOptions.Custom_BaseUrl], v => config.Options[MapOptions.Custom_BaseUrl] = v);
        }
    }

    public class GoogleMapsKeyWindow : OptionsWindow
    {
        public GoogleMapsKeyWindow(GoogleMapsKeysConfig keys) : base("Google Maps key")
        {
            AddChoice("Key to use", keys.UseGoogleMapsKeyType, v => keys.UseGoogleMapsKeyType = v);
            AddText("Private API key", keys.PrivateApiKey, v => keys.PrivateApiKey = v);
            AddText("Private API channel", keys.PrivateApiChannel, v => keys.PrivateApiChannel = v);
            AddText("Private client id", keys.PrivateGoogleMapsClientId, v => keys.PrivateGoogleMapsClientId = v);
            AddText("Private signing key", keys.PrivateGoogleMapsKey, v => keys.PrivateGoogleMapsKey = v);
            AddText("Private client channel", keys.PrivateGoogleMapsChannel, v => keys.PrivateGoogleMapsChannel = v);
        }
    }

    public class BingKeyWindow : OptionsWindow
    {
        public BingKeyWindow(BingMapsKeysConfig keys) : base("Bing Maps key")
        {
            AddChoice("Key to use", keys.UseBingMapsKeyType, v => keys.UseBingMapsKeyType = v);
            AddText("Private key", keys.PrivateBingMapsKey, v => keys.PrivateBingMapsKey = v);
        }
    }

    public class MyLocationSettings : OptionsWindow
    {
        public MyLocationSettings(SyMapMyLocationSettings settings) : base("My location")
        {
            AddCheck("Show by default", settings.IsMyLocShowByDefault, v => settings.IsMyLocShowByDefault = v);
            AddNumber("Default latitude", settings.DefaultLatitude, v => settings.DefaultLatitude = v);
            AddNumber("Default longitude", settings.DefaultLongitude, v => settings.DefaultLongitude = v);
        }
    }
}
