namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>
    /// Used with LACOMMD::lc_lobcastid
    /// </summary>
    public enum LOID
    {
        /// <summary>
        /// Values are not contiguous, and they differ from the SWID values under the same names.
        /// </summary>
        LadyBug = 23,
        T801 = 25,
        RF5800H = 26,
        LO0032_RIOSLite = 32,
        SKYTERRA = 34,
        SmartBug = 35,
        CodanHF = 36,
        LO0037_SIPPhone = 37,
        LO_ASTERISK_SIP = 37,
        RDIS = 38,
        LO_CODANLIB = 39,
        LOComputer = 40
    }
}
