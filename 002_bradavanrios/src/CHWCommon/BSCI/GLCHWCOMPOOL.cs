/*
 * Assigns fixed int codes to eight application kinds, 0 to 7, and to the start and end of an audio
 * action. Every alias in the application enum reuses one of those eight values, so code comparing
 * by value cannot tell an alias from its base name.
 */
using System;
using System.Diagnostics.Contracts;

namespace BradaVan.RIOS.CHWCommon.BSCI {
#pragma warning disable 1591

    /*
     *  BSCI Application Type
     * 
     *  Keep synced with RIOS.Common.Defines.
     *  When the values change here, the version of the BSCI protocol should change
     * 
     */
    public enum BSCI_Application_Type : int {
        BSCIAT_UNKNOWN = 0,
        BSCIAT_RIOS_CLIENT = 1,
        BSCIAT_RIOS_USER_EDITOR = 2,
        BSCIAT_PLAYBACK_CLIENT = 3,
        BSCIAT_GLOBAL_CONFIG = 4,
        BSCIAT_RIOS_LITE = 5,
        BSCIAT_RIOS_WEBCLIENT = 6,
        BSCIAT_RIOS_FILETRANSFER = 7,
        /// <summary>
        /// Aliases add names, not values. For example, CAPTAIN, GLOBAL_CONFIG and
        /// BSCIAT_CONFIG_ADMIN all equal 4, so a switch may list only one of them, and ToString on
        /// 4 may return any of them.
        /// </summary>
        UNKNOWN = BSCIAT_UNKNOWN,
        RIOS_CLIENT = BSCIAT_RIOS_CLIENT,
        BSCIA_CLIENT = BSCIAT_RIOS_CLIENT,
        BSCIAT_UDB_VIEWER = BSCIAT_RIOS_CLIENT,
        RIOS_USER_EDITOR = BSCIAT_RIOS_USER_EDITOR,
        USERADMIN = BSCIAT_RIOS_USER_EDITOR,
        UDB = BSCIAT_RIOS_USER_EDITOR,
        BSCIAT_UDB_ADMIN = BSCIAT_RIOS_USER_EDITOR,
        PLAYBACK_CLIENT = BSCIAT_PLAYBACK_CLIENT,
        GLOBAL_CONFIG = BSCIAT_GLOBAL_CONFIG,
        CAPTAIN = BSCIAT_GLOBAL_CONFIG,
        BSCIAT_CONFIG_ADMIN = BSCIAT_GLOBAL_CONFIG,
        RIOS_LITE = BSCIAT_RIOS_LITE,
        BSCI_APP_FILE_TRANSFER = BSCIAT_RIOS_FILETRANSFER,
    }

    internal enum AUDIO_ACTION : int {
        /* Keep synced with Public/R4CC/Include/GLCAUDACTION.H */
        AAA_AUDIO_START = 0,
        AAA_AUDIO_END = 1
    }
#pragma warning restore 1591
} // BradaVan.RIOS.CHWCommon.BSCI
