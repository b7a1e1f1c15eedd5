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
        CHW_APPLET_GPSVIEWER,           // GPS Viewer
        CHW_APPLET_VIDEOVIEWER,         // Video viewer (removed function)
        CHW_APPLET_STEDITOR,            // Sim/Tac Editor (not used)
        CHW_APPLET_GPSSETTINGS,         // GPS Settings
        CHW_APPLET_FILE_TRANSFER,       // File transfer (removed function)
        CHW_APPLET_CHAT,                // Chat
        CHW_APPLET_TRANSMISSION_LOG,    // Transmission Log
        CHW_APPLET_USER_ADMIN,          // User administration (removed function)
        CHW_APPLET_GLOBAL_CONFIG,       // Global admin (removed function)
        CHW_APPLET_MAPCOLLAB,           // Collaboration Map
        CHW_APPLET_SITES_CFG,           // Manages all site configurations ( mini applet )
        CHW_APPLET_FILE_TRANSFERv2,     // File transfer enhancement
        CHW_APP_ORBIT,
        CHW_App_GPSViewer = CHW_APPLET_GPSVIEWER,
        CHW_App_VideoViewer = CHW_APPLET_VIDEOVIEWER,
        CHW_App_ScheduledTransmissions = CHW_APPLET_STEDITOR,
        CHW_App_GPSConfiguration = CHW_APPLET_GPSSETTINGS,
        CHW_App_FTSForMIOS = CHW_APPLET_FILE_TRANSFER,
        CHW_App_Chat = CHW_APPLET_CHAT,
        CHW_App_TransmissionLog = CHW_APPLET_TRANSMISSION_LOG,
        CHW_App_RUM = CHW_APPLET_USER_ADMIN,
        CHW_App_GlobalConfiguration = CHW_APPLET_GLOBAL_CONFIG,
        CHW_App_Mapcollab = CHW_APPLET_MAPCOLLAB,
        CHW_App_FTSV2 = CHW_APPLET_FILE_TRANSFERv2,
        /// <summary>
        /// This value is far above all other identifiers, so it cannot collide with an added
        /// applet.
        /// </summary>
        CHW_ALL_APPLETS = 0x00ffffff    // Sent by execution interface when closed to close all applets.
    }
}
