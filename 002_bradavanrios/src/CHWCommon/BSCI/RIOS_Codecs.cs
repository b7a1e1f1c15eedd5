/*
 * Codec numbers; RIOS_COMP_MULAW is an alias equal to WMC_ULAW (0).
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum RIOS_Codecs
    {
        WMC_ULAW = 0,
        WMC_GSM610 = 1,
        GSM_AMR = 12,
        RIOS_COMP_MULAW = WMC_ULAW,
    };

}
