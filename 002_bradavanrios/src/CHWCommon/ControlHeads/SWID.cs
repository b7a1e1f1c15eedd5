namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>
    /// LOB ID for RIOS software module
    /// Used when generating unique network identification number.
    /// </summary>
    public enum SWID
    {
        /// <summary>
        /// These IDs differ from LOID for the same device names, so the two enums must not be
        /// mixed.
        /// </summary>
        LadyBug = 29,
        URC200 = 31,
        RF5800H = 32,
        RIOSLITE = 36,
        SKYTERRA = 40,
        SmartBug = 41,
        CodanIP = 42,
        SIPPhone = 43,
        RIOSClient = 44,
        ERDCPhaseII = LadyBug,
        SKYTRACIIUI = URC200,
        URC2000 = RF5800H,
        RIOSLite = RIOSLITE,
        SkyTerra100 = SKYTERRA,
        SYTAC_CodanCODEC = CodanIP,
        ClientOP = RIOSClient
    };
}
