/*
 * Combinable asset picker options; None (0) means no option bit is set.
 */
using System;

namespace BradaVan.RIOS.CHWCommon.Dialogs
{
    [Flags]
    public enum AssetPickerOptions
    {
        None = 0,
        DontShowDisabledAssets = 0x00000001,
        NeedNotUseOperational = 0x00000002,
        RemoveDefault = 0x00000004
    }
}
