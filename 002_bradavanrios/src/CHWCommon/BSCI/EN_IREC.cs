namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Used with TUser::HandlePlaybackBrowser
    ///  INREC_BACKWARD             Sent All the way to lower limit
    ///  INREC_FORWARD              Sent All the may to Upper Limit => Playback
    /// </summary>
    internal enum EN_IREC
    {
        /// <summary>
        /// Implicit values start at 0, so reordering members changes what every sent code means.
        /// </summary>
        IREC_BACKWARD,
        IREC_FORWARD,
        IREC_UP,
        IREC_POSITION,
        IREC_CLOSE,
        IREC_MARKER_UP,
        IREC_MARKER_DOWN,
        IREC_MARKER_CHANGE,
        IREC_MARKER_CLICK,
        IREC_SLIDER_CLICK
    }
}
