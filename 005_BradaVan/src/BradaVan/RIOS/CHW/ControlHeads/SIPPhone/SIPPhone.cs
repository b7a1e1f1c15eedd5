/*
 * Codes for a SIP phone head: keypad, call and ringer commands from 850 upward, a single state PDU
 * code, and the device-report element kinds.
 */
using System.Windows.Threading;
using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.SIPPhone
{
	public enum SIPPhoneLOCommand
    {
        /// <summary>
        /// STATE sets the base at 850; DIAL, HANGUP, MUTE and BKSP follow at 851 to 854.
        /// </summary>
        LO_SIPPhone_STATE = 850,
        LO_SIPPhone_BUTTON_DIAL,
        LO_SIPPhone_BUTTON_HANGUP,
        LO_SIPPhone_BUTTON_MUTE,
        LO_SIPPhone_BUTTON_BKSP,
        /// <summary>
        /// BUTTON_0 through BUTTON_9 run 855 to 864 in digit order, so digit n maps to BUTTON_0
        /// plus n; for example 7 gives 862.
        /// </summary>
        LO_SIPPhone_BUTTON_0,
        LO_SIPPhone_BUTTON_1,
        LO_SIPPhone_BUTTON_2,
        LO_SIPPhone_BUTTON_3,
        LO_SIPPhone_BUTTON_4,
        LO_SIPPhone_BUTTON_5,
        LO_SIPPhone_BUTTON_6,
        LO_SIPPhone_BUTTON_7,
        LO_SIPPhone_BUTTON_8,
        LO_SIPPhone_BUTTON_9,
        /// <summary>
        /// Pinned to 866, so 865 is skipped. The following members are 867 to 874.
        /// </summary>
        LO_SIPPhone_BUTTON_STAR = 866,
        LO_SIPPhone_BUTTON_POUND,
        LO_SIPPhone_BUTTON_ATSYM,
        LO_SIPPhone_BUTTON_PERIOD,
        LO_SIPPhone_EVENT,
        LO_SIPPhone_SESSION_INFO,
        LO_SIPPhone_DialString,
        LO_SIPPhone_RINGER_ON,
        LO_SIPPhone_RINGER_OFF,
        /// <summary>
        /// Each PRESS or DELETE_SEND alias shares its BUTTON member's value, so both names parse to
        /// the same number, and which name Enum.ToString returns for that number is not defined.
        /// </summary>
        LO_SIPPhone_DELETE_SEND = LO_SIPPhone_BUTTON_BKSP,
        LO_SIPPhone_PRESS_0 = LO_SIPPhone_BUTTON_0,
        LO_SIPPhone_PRESS_1 = LO_SIPPhone_BUTTON_1,
        LO_SIPPhone_PRESS_2 = LO_SIPPhone_BUTTON_2,
        LO_SIPPhone_PRESS_3 = LO_SIPPhone_BUTTON_3,
        LO_SIPPhone_PRESS_4 = LO_SIPPhone_BUTTON_4,
        LO_SIPPhone_PRESS_5 = LO_SIPPhone_BUTTON_5,
        LO_SIPPhone_PRESS_6 = LO_SIPPhone_BUTTON_6,
        LO_SIPPhone_PRESS_7 = LO_SIPPhone_BUTTON_7,
        LO_SIPPhone_PRESS_8 = LO_SIPPhone_BUTTON_8,
        LO_SIPPhone_PRESS_9 = LO_SIPPhone_BUTTON_9,
        LO_SIPPhone_PRESS_STAR = LO_SIPPhone_BUTTON_STAR,
        LO_SIPPhone_PRESS_HASH = LO_SIPPhone_BUTTON_POUND,
        LO_SIPPhone_PRESS_AT = LO_SIPPhone_BUTTON_ATSYM,
        LO_SIPPhone_PRESS_DOT = LO_SIPPhone_BUTTON_PERIOD
	}

    public enum SIPPhonePDU 
    { 
        State = 1
    }

    public enum SIPPhoneIE
    {
        Unknown,
        DeviceID,
        GPSLat,
        GPSLong,
        BatteryLevel,
        SignalStrength
    }
}
