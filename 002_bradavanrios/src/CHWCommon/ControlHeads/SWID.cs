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
        ERDCPhaseII = 29,
        SKYTRACIIUI = 31,
        URC2000 = 32,
        RIOSLite = 36,
        SkyTerra100 = 40,
        SmartBug = 41,
        SYTAC_CodanCODEC = 42,
        SIPPhone = 43,
        ClientOP = 44,
    };
}
