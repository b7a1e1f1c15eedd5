namespace BradaVan.RIOS.CHWCommon.RSCP
{
    //! These are the applet identifiers that are used by the CHW tool to request
    //! a certain applet to load.  If a new applet is adding to the tool add the
    //! AppletIdentifier to the enum AND remember to add the String which is the
    //! applet command line name to the #define CHW_COMMAND_LINES otherwise you
    //! will corrupt the applet request string.

    public enum CHW_AppletIdentifiers
    {
        /// <summary>
        /// Implicit values from 0 follow declaration order and the command line list must match
        /// that same order; insert new applets only before CHW_ALL_APPLETS.
        /// </summary>
        CHW_CONTAINER,                  // Container (RIOS Client)
        CHW_App_GPSViewer,           // GPS Viewer
        CHW_App_VideoViewer,         // Video viewer
        CHW_App_ScheduledTransmissions,            // Scheduled transmissions editor
        CHW_App_GPSConfiguration,         // GPS Settings
        CHW_App_FTSForMIOS,       // File transfer
        CHW_App_Chat,                // Chat
        CHW_App_TransmissionLog,    // Transmission Log
        CHW_App_RUM,          // User administration
        CHW_App_GlobalConfiguration,       // Global admin
        CHW_App_Mapcollab,           // Collaboration Map
        CHW_APPLET_SITES_CFG,           // Manages all site configurations ( mini applet )
        CHW_App_FTSV2,     // File transfer enhancement
        CHW_APP_ORBIT,
        /// <summary>
        /// This value is far above all other identifiers, so it cannot collide with an added
        /// applet.
        /// </summary>
        CHW_ALL_APPLETS = 0x00ffffff    // Sent by execution interface when closed to close all applets.
    }
}
