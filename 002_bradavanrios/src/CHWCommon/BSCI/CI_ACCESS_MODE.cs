namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// used with Control Item Manager and Control Item Client
    ///  ACCESS_INVISIBLE   CI does not appear or function
    ///  ACCESS_READ_ONLY   CI can be selected or controlled but not changed
    ///  ACCESS_READ_WRITE  CI can be selected or changed
    ///  RESERVED           reserved for future use
    /// </summary>
    public enum CI_ACCESS_MODE
    {
        /// <summary>
        /// Values 0 to 3 fit in two bits; ACCESS_RESERVED is the only remaining two-bit value.
        /// </summary>
        ACCESS_INVISIBLE = 0,
        ACCESS_READ_ONLY = 0x1,
        ACCESS_READ_WRITE = 0x2,
        ACCESS_RESERVED = 0x3
    };
}
