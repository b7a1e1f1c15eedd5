/*
 * Button functions numbered 0 to 35 without gaps, each value given explicitly so inserting a
 * member cannot shift later numbers.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum TButtonFunction
    {
        /// <summary>
        /// IGNORE (0) and NONE (1) are separate values, so a default-initialized field holds
        /// IGNORE, not NONE.
        /// </summary>
        BTNF_IGNORE = 0,
        BTNF_NONE = 1,
        BTNF_MOVE = 2,
        BTNF_GROUP = 3,
        BTNF_SINGLE = 4,
        BTNF_BREAK = 5,
        BTNF_PRIVATE = 6,
        BTNF_RX = 7,
        BTNF_RECORD = 8,
        BTNF_CONFIG = 9,
        BTNF_CANCEL = 10,
        BTNF_USER = 11,
        BTNF_TALK = 12,
        BTNF_SPECIAL = 13,
        BTNF_LOGOFF = 14,
        BTNF_ENVELOPE = 15,
        BTNF_PLAY = 16,
        BTNF_HEADPHONES = 17,
        BTNF_SPEAKER = 18,
        BTNF_VOLUME = 19,
        BTNF_HEADSET = 20,
        BTNF_INSTANTRECALL = 21,
        BTNF_AUDIO = 22,
        BTNF_LOADPRESET = 23,
        BTNF_SAVEPRESET = 24,
        BTNF_ALERT_SIGNAL = 25,
        BTNF_DELETEPRESET = 26,
        BTNF_SITE_CONFIG = 27,
        BTNF_FILE_TRANSFER = 28,
        BTNF_FT_STATUS = 29,
        BTNF_INVISIBLE = 30,
        BTNF_SIM_SELECT = 31,
        BTNF_SEND = 32,
        BTNF_TRANSMIT = 33,
        BTNF_RECALL = 34,
        /// <summary>
        /// MONITOR at 35 is the highest value, so a new function would take 36.
        /// </summary>
        BTNF_MONITOR = 35
    }
}
