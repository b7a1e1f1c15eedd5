/*
 * Names can share values: SIPPhone and LO_ASTERISK_SIP are both 37 and the last four alias earlier
 * members, so value-to-name lookup may return any alias.
 */
namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>
    /// Used with LACOMMD::lc_lobcastid
    /// </summary>
    public enum LOID
    {
        LadyBug = 23,
        URC200 = 25,
        RF5800H = 26,
        RIOSLite = 32,
        SKYTERRA = 34,
        SmartBug = 35,
        CodanHF = 36,
        SIPPhone = 37,
        LO_ASTERISK_SIP = 37,
        RDIS = 38,
        CodanIP = 39,
        LOComputer = 40,
        T801 = URC200,
        LO0032_RIOSLite = RIOSLite,
        LO0037_SIPPhone = SIPPhone,
        LO_CODANLIB = CodanIP
    }
}
