namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>Command codes every control head understands, after those of LOCommonCommand.</summary>
    public enum LOCommonCmdCode
    {
        LO_BASIC_NOOP = 26,
    }

    public enum BasicLOPDU
    {
        LO_BASIC_COMMAND_LO_REBOOT = 27,
    }
}
