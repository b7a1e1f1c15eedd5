namespace BradaVan.ZenleMex
{
    public enum SyMapType { BingMaps, EsriMaps, GoogleMaps, GoogleEarth, MapPointMaps, CustomMaps }

    public enum SyBalloonState { geoNoBalloon, geoDisplayBalloon, Hidden = geoNoBalloon, Shown = geoDisplayBalloon }

    public enum SySpeedUnits { mph, MetersPerSecond, KiloMetersPerHour }

    public enum SyDistanceUnits { Miles, Kilometers, Meters, Feet, Yards }

    public enum DrawItemType { Pushpin, Circle, Line, Path, Polyline, Polygon, Rectangle, Scribble, Distance }

    /// <summary>Who drew an item: this client, a remote one, or a remote asset's map overlay class (same values as ProfileMapOverlayClass).</summary>
    public enum SySenderType { Unknown, Pda, Radio, Surveillance, map_collab, Local, Remote }

    /// <summary>Same values as the wire enum bradavan.rios.gps.MapOperationType.</summary>
    public enum SyMapOperation { Add = 1, Update = 2, Remove = 3 }

    /// <summary>Same values as the wire enum bradavan.rios.gps.MapLineArrows.</summary>
    public enum SyPolylineEndType { None, BeginArrow, EndArrow, BeginEndArrow }

    public enum ImageShotKind { Server, Local }

    public enum LoadProgressType { LoadInProgress, LoadSuccessful, LoadFailed }

    public enum BrowserLoadStatusType { None, LoadingScript, LoadScriptDone, LoadingMap, MapNull, LoadMapError, LoadSuccessful }

    public enum MapOptions { Esri_MapType, Esri_Uri, GoogleEarth_Uri, Custom_BaseUrl }

    public enum EsriMapType { Online, LocalFolder, PrivateTiledService, PrivateDynamicService }

    public enum GoogleMapsKeyType { NoApiKey, BradaVanApiKey, PrivateApiKey, BradaVanClientId, PrivateClientId }

    public enum BingMapsKeyType { BradaVanKey, PrivateKey }

    public delegate void SyMapStatusMessageHandler(object sender, string message);
}
