/*
 * Three overlay kinds, explicitly numbered 0 to 2.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum EN_OVERLAY
    {
        OVERLAY_NUMPAD = 0,
        OVERLAY_KEYBOARD = 1,
        OVERLAY_VOLUMECONTROL = 2
    }
}
