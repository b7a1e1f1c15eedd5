/*
 * Alert states, numbered 0 to 3 in declaration order.
 */
namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public enum EN_ALERT_STATE
    {
        ALERT_STATE_IDLE,
        ALERT_STATE_RINGING,
        ALERT_STATE_CONNECTED,
        ALERT_STATE_ON_HOLD,
    }
}
