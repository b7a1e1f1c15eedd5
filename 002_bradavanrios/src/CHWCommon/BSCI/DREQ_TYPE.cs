namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// The above value is passed from client to server to identify data request.
    /// </summary>
    public enum DREQ_TYPE
    {
        /// <summary>
        /// Numbering starts at 1, so zero names no request type.
        /// </summary>
        VIDEO = 1,          /* Video content */
        GPS = 2,            /* GPS data.     */
        STATS = 3
    };
}
