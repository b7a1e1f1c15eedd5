namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Site link state passed to the screen engine (RiosScreen.RC_SiteConnectionEvent).
    /// App.ConfModel_OnSiteConnectionEvent marks a site down on code 3 alone.
    /// </summary>
    public enum SITE_CON_EVENT
    {
        SITE_CON_EVENT_DISCONNECTED = 3,
        SITE_CON_EVENT_CONNECTING = 0,
        SITE_CON_EVENT_CONNECTED = 1,
        SITE_CON_EVENT_LOGGED_IN = 2,
        SITE_CON_EVENT_ERROR = 4
    }
}
