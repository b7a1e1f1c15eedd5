using System.Windows.Threading;
using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.SIPPhone
{
	/// <summary>
	/// Codes run from 850, so LO_SIPPhone_PRESS_0 is 855 and LO_SIPPhone_PRESS_9 is 864.
	/// </summary>
	public enum SIPPhoneLOCommand
    {
        LO_SIPPhone_STATE = 850,
        LO_SIPPhone_BUTTON_DIAL,
        LO_SIPPhone_BUTTON_HANGUP,
        LO_SIPPhone_BUTTON_MUTE,
        LO_SIPPhone_DELETE_SEND,
        LO_SIPPhone_PRESS_0,
        LO_SIPPhone_PRESS_1,
        LO_SIPPhone_PRESS_2,
        LO_SIPPhone_PRESS_3,
        LO_SIPPhone_PRESS_4,
        LO_SIPPhone_PRESS_5,
        LO_SIPPhone_PRESS_6,
        LO_SIPPhone_PRESS_7,
        LO_SIPPhone_PRESS_8,
        LO_SIPPhone_PRESS_9,
        /// <summary>
        /// Pinned to 866, so 865 is skipped. The following members are 867 to 874.
        /// </summary>
        LO_SIPPhone_PRESS_STAR = 866,
        LO_SIPPhone_PRESS_HASH,
        LO_SIPPhone_PRESS_AT,
        LO_SIPPhone_PRESS_DOT,
        LO_SIPPhone_EVENT,
        LO_SIPPhone_SESSION_INFO,
        LO_SIPPhone_DialString,
        LO_SIPPhone_RINGER_ON,
        LO_SIPPhone_RINGER_OFF
	}

    public enum SIPPhonePDU 
    { 
        State = 1
    }

    /// <summary>
    /// Unknown is 0, which is also the default value of an unset field.
    /// </summary>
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
