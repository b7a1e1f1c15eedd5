/*
 * Control item flags as combinable bits in a ushort.
 */
using System;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    [Flags]
    public enum CI_FLAGS : ushort
    {
        /// <summary>
        /// Bits 0x0001 to 0x0008 carry no named flag here.
        /// </summary>
        FLAG_REJECT_CHANGES = 0x0010,
        FLAG_REALTIME_PROPAGATION = 0x0020,
        FLAG_NAME_AND_TYPEPARAMETERS_ON = 0x0040,
        FLAG_COMMAND_ITEM = 0x0080,
        FLAG_NAME_TRANSLATION = 0x0100,
        FLAG_VALUE_TRANSLATION = 0x0200,
        FLAG_VALUE_NOT_TRANSMITTED = 0x0400,
    };
}
