namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum EN_OVERLAY_RESULT
    {
        /// <summary>
        /// OK is zero, so an uninitialised result reads as OK.
        /// </summary>
        OVERLAY_RESULT_OK = 0,      //! Click on OK button, return value in 'outBuffer'.
        OVERLAY_RESULT_ESCAPE = 1   //! Exit overlay.
    }
}
