namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum EN_OVERLAY_OPTION
    {
        /// <summary>
        /// These are single bits and combine with OR, unlike EN_OVERLAY.
        /// </summary>
        OVERLAY_OPTION_PASSWORD = 0x1,
        OVERLAY_OPTION_NO_ESCAPE = 0x2,
        OVERLAY_OPTION_DIGITS_ONLY = 0x4,
        OVERLAY_OPTION_FILENAME = 0x8,        // When overlay is used to present directory listing for EXPORT.
        OVERLAY_OPTION_SHOWCOLORS = 0x10,
    }
}
