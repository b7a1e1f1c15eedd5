/*
 * Element types numbered consecutively from 0x100 to 0x108, so none equals zero, the enum default.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum TElementType
    {
        ET_MENU_BUTTON = 0x100,
        ET_ASSET_TOP = 0x101,
        ET_ASSET_MAP = 0x102,
        ET_ASSET_RX = 0x103,
        ET_ASSET_NET = 0x104,
        ET_SMS = 0x105,
        ET_SITE = 0x106,
        ET_TEXT_BUTTON = 0x107,
        ET_BITMAP_BUTTON = 0x108
    }
}
