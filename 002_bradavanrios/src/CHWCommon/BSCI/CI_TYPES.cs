namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// used with Control Item Manager and Control Item Client
    /// </summary>
    public enum CI_TYPES : uint
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value matches no parameter type.
        /// </summary>
        PARA_STRING = 1,
        PARA_INTEGER = 2,
        PARA_CHOOSE = 3,         /* new in 3.4  */
        PARA_BATCHCHOOSE = 4,    /* new in 3.4  */
        PARA_NOVALUE = 5,
        PARA_IMAGE = 6           /* new in 4.6.1 */
    };
}
