namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Bits of the 16-bit flags word that follows a CI item's code.
    /// </summary>
    public enum CFGITEM_FLAGS : ushort
    {
        CFGITEMFLAG_NAME_TYPE_FIELDS = 1,   /* name and type buffers precede the value */
        CFGITEMFLAG_EMPTY_VALUE = 2,        /* no value buffer */
        CFGITEMFLAG_SAVE_EGS = 4
    }
}
