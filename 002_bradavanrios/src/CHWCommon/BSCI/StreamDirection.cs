/*
 * Two stream directions with fixed values, down 0 and up 1.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum StreamDirection
    {
        StreamDown = 0,
        StreamUp = 1
    }
}
