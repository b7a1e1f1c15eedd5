namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum NETMEMBER_TYPE
    {
        /// <summary>
        /// NMT_NET and NMT_PORT take the implicit values 1 and 2.
        /// </summary>
        NMT_INVALID = 0,        /* no value for net member type           */
        NMT_NET,                /* this member represents another net     */
        NMT_PORT                /* this member represents a TBSCI_PortName*/
    };
}
