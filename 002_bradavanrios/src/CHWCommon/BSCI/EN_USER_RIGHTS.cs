/*
 * User rights as uint bits: the basic rights use 0x1 to 0x4000, and the scoped global and local
 * rights use the high bits.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum EN_USER_RIGHTS : uint
    {
        UR_MAKE_AND_BREAK = 0x1,
        UR_CONTROL_RECORDING = 0x2,
        UR_ARRANGE_SCREEN = 0x4,
        UR_USER_SETUP = 0x8,
        UR_RIOS_CLIENT = 0x10,
        UR_INITIATE_CHAT = 0x20,
        UR_PLAYBACK_CLIENT = 0x40,
        UR_USE_VOICE_PROMPT = 0x80,
        UR_CAN_TRANSMIT = 0x100,
        UR_LOAD_PRESETS = 0x200,
        UR_SAVE_PRESETS = 0x400,
        UR_CAN_SEND_ALERT_SIGNALS = 0x800,
        UR_CAN_SEE_BANDWIDTH = 0x1000,
        UR_CAN_CONFIGURE_SITES = 0x2000,
        UR_CAN_CONTROL_MIC = 0x4000,

        /// <summary>
        /// 0x8000000 is bit 27, not 0x8000 (bit 15), which stays unassigned as the note at the end
        /// says.
        /// </summary>
        UR_ALLCALL_GLOBAL = 0x8000000,              // BSCI_UR_ALLCALL_GLOBAL
        UR_CONTROL_WINDOW_GLOBAL = 0x10000000,      // BSCI_UR_CONTROL_WINDOW_GLOBAL
        UR_CONTROL_WINDOW_LOCAL = 0x20000000,       // BSCI_UR_CONTROL_WINDOW_LOCAL
        UR_CONFIG_ASSET_GLOBAL = 0x40000000,        // BSCI_UR_CONFIG_ASSET_GLOBAL
        UR_CONFIG_ASSET_LOCAL = 0x80000000,         // BSCI_UR_CONFIG_ASSET_LOCAL
        /// <summary>
        /// Bit 26 is the lowest of the high bits though listed last; declaration order does not
        /// change the value.
        /// </summary>
        UR_REVERSE_DISPATCH_CHANNELS = 0x4000000     // BSCI_UR_REVERSE_DISPATCH_CHANNELS
        // 0x8000 is reserved for future security system use.		
    }
}
