namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Site link state passed to the screen engine (RiosScreen.RC_SiteConnectionEvent).
    /// </summary>
    public enum SITE_CON_EVENT
    {
        SITE_CON_EVENT_DISCONNECTED,
        SITE_CON_EVENT_CONNECTING,
        SITE_CON_EVENT_CONNECTED,
        SITE_CON_EVENT_LOGGED_IN,
        SITE_CON_EVENT_ERROR
    }
}
