namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Destination of a module message (TBSCI_ModuleMessage.DestinationModule), by the
    /// server module it addresses.
    /// </summary>
    public enum ENumBSCIModule : uint
    {
        VideoRecordingApplet = RIOSConst.MODULE_ADISP,
        UDB = RIOSConst.MODULE_UDB,
        FileTransferApplet = RIOSConst.MODULE_FTS,
        ScheduledTransmissionSA = RIOSConst.MODULE_STRAN,
        ChatApplet = RIOSConst.MODULE_CHAT,
        GpsApplet = RIOSConst.MODULE_GIS,
        ConfigurationSA = RIOSConst.MODULE_CONFIG
    }
}
