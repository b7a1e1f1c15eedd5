/*
 * Three display modes, numbered 0 to 2 in declaration order.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum EDISPLAYMODE
    {
        PDM_PORT_NUMBER,
        PDM_PORT_NAME,
        PDM_PROFILE_NAME
    };
}
