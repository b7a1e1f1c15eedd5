/*
 * Icon types 0 to 7; the zero default is EPIT_DISABLED, while EPIT_NONE is 7.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    internal enum TEPIconType
    {
        EPIT_DISABLED = 0,
        EPIT_PHONE = 1,
        EPIT_RADIO = 2,
        EPIT_COMPUTER = 3,
        EPIT_CELLPHONE = 4,
        EPIT_UNKOWN = 5,
        EPIT_SPEAKER = 6,
        EPIT_NONE = 7
    }
}
