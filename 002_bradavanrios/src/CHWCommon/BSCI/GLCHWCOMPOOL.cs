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
    }

    /// <summary>
    /// The numeric values must match the peer definition they are kept in step with.
    /// </summary>
    internal enum AUDIO_ACTION : int {
        /* Keep synced with Public/R4CC/Include/GLCAUDACTION.H */
        AAA_AUDIO_START = 0,
        AAA_AUDIO_END = 1
    }
#pragma warning restore 1591
} // BradaVan.RIOS.CHWCommon.BSCI
