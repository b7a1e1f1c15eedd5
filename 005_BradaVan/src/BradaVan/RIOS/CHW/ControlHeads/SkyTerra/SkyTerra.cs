/*
 * Command codes for a SkyTerra head, covering buttons, push-to-talk, power and soft keys from 800
 * upward, plus a single state PDU code and the device-report element kinds.
 */
using BradaVan.RIOS.CHW;
using System.Net.Sockets;
using BradaVan.RIOS.CHW.ControlHeads.SkyTerra;

namespace BradaVan.RIOS.CHW.ControlHeads.SkyTerra
{
	/// SkyTerra COMMANDS
    public enum SkyTerraLOCommand
    {
        LO_SKYTERRA_STATE = 800,
        LO_SKYTERRA_BUTTON_SEND,
        LO_SKYTERRA_BUTTON_END,
        LO_SKYTERRA_BUTTON_MUTE,
        LO_SKYTERRA_BUTTON_PTT,
        LO_SKYTERRA_BUTTON_RST,
        /// <summary>
        /// BUTTON_1 to BUTTON_9 run 806 to 814 and BUTTON_0 comes after them at 815, so digit n
        /// maps to 805 plus n only for 1 to 9.
        /// </summary>
        LO_SKYTERRA_BUTTON_1,
        LO_SKYTERRA_BUTTON_2,
        LO_SKYTERRA_BUTTON_3,
        LO_SKYTERRA_BUTTON_4,
        LO_SKYTERRA_BUTTON_5,
        LO_SKYTERRA_BUTTON_6,
        LO_SKYTERRA_BUTTON_7,
        LO_SKYTERRA_BUTTON_8,
        LO_SKYTERRA_BUTTON_9,
        LO_SKYTERRA_BUTTON_0,
        LO_SKYTERRA_BUTTON_PWR,
        LO_SKYTERRA_BUTTON_P1,
        LO_SKYTERRA_PTTDOWN,
        LO_SKYTERRA_PTTUP,
        LO_SKYTERRA_PRESS_PWR,
        LO_SKYTERRA_RELEASE_PWR,
        /// <summary>
        /// STAR and POUND sit at 822 and 823, apart from the digits.
        /// </summary>
        LO_SKYTERRA_BUTTON_STAR,
        LO_SKYTERRA_BUTTON_POUND,
        LO_SKYTERRA_NEXT_GROUP,
        LO_SKYTERRA_PREV_GROUP,
        LO_SKYTERRA_BUTTON_SK1,
        LO_SKYTERRA_BUTTON_SK2,
        LO_SKYTERRA_BUTTON_SK3,
        LO_SKYTERRA_BUTTON_SK4
    }

    public enum SkyTerraPDU 
    { 
        State = 1
    }

    public enum SkyTerraIE
    {
        Unknown,
        DeviceID,
        GPSLat,
        GPSLong,
        BatteryLevel,
        SignalStrength
    }
}
