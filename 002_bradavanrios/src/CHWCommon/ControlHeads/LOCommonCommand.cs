/*
 * Codes 0 to 8 start actions, and 22 to 25 are the key-up counterparts of the channel and group
 * up/down codes 2 to 5.
 */
namespace BradaVan.RIOS.CHWCommon.ControlHeads
{
    /// <summary>
    /// Used with LACOMMD::lc_command
    /// </summary>
    public enum LOCommonCommand
    {
        KEYPRESS = 0,
        BTNLABELS = 1,
        CHANNEL_UP = 2,
        CHANNEL_DOWN = 3,
        GROUP_UP = 4,
        GROUP_DOWN = 5,
        RESET = 6,
        DISPLAY_LINE1 = 7,
        DISPLAY_LINE2 = 8,
        CHANNEL_UP_KEYUP = 22,
        CHANNEL_DOWN_KEYUP = 23,
        GROUP_UP_KEYUP = 24,
        GROUP_DOWN_KEYUP = 25,
    }
}
