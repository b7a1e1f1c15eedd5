/*
 * Each member is a distinct single bit from 0x01 to 0x8000, so any mix of them fits in sixteen
 * bits.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// flags for use with VIDEO_OPTIONS
    /// </summary>
    internal enum EN_OPTION_FLAG
    {
        OF_NETS_MOVABLE = 0x01,
        OF_DISABLE_USED_ASSETS = 0x02,
        OF_DISABLE_NON_USED_ASSETS = 0x04,
        OF_DISABLE_NET_CENTERS = 0x08,
        OF_DISABLE_RX_ASSETS = 0x10,
        OF_RX_PRIORITY_SET = 0x20,
        OF_SELECT_PRIVATE = 0x40,
        OF_DISABLE_ALL_ASSETS = 0x80,
        OF_DISABLE_FOREIGN_ASSETS = 0x100,
        OF_DISABLE_FOREIGN_NET_CENTERS = 0x200,
        OF_DISABLE_RXLIST_ASSETS = 0x400,
        OF_DISABLE_FOREIGN_RXLIST_ASSETS = 0x800,
        OF_DISABLE_OWN_ASSET = 0x1000,
        OF_DISABLE_FOREIGN_NOT_REMMON = 0x2000,
        OF_DISABLE_LOCKED_FOREIGN_ASSETS = 0x4000,
        /// <summary>
        /// This is the highest bit used; the enum has no Flags attribute, so a combined value
        /// prints as a number rather than as names.
        /// </summary>
        OF_DISABLE_NON_COMPUTER_ASSETS = 0x8000,
    };
}
