/*
 * Screen modes are single bits 1, 2, 4 and 8, so they can combine.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum EN_RIOSSCREEN_MODE
    {
        RIOSSCREEN_MODE_DISPATCH = 1,
        RIOSSCREEN_MODE_PAGING = 2,
        RIOSSCREEN_MODE_PLAYBACK = 4,
        RIOSSCREEN_MODE_INTEROP = 8
    }
}
