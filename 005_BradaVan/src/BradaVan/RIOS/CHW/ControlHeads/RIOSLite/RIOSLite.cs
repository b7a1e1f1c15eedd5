/*
 * Codes for a RIOSLite head: commands from 700 upward, one state PDU, and the device-report
 * element kinds.
 */
using BradaVan.RIOS.CHW;
using System.Net.Sockets;
using BradaVan.RIOS.CHW.ControlHeads.RIOSLite;

namespace BradaVan.RIOS.CHW.ControlHeads.RIOSLite
{
    public enum RIOSLiteLOCommand
    {
        LO_RIOSLite_STATE = 700,
        LO_RIOSLite_GCM_MESSAGE,
        LO_RIOSLite_GCM_REMOTEWIPE,
        LO_RIOSLite_LOG_EVENT,
        /// <summary>
        /// Pinned to 705, so 704 is skipped; the members after it take 706 to 709, and the four
        /// aliases below reuse 701, 702, 706 and 708.
        /// </summary>
        LO_RIOSLite_SUPPRESS_TX = 705,
        LO_RIOSLite_LOGOFF,
        LO_RIOSLite_CLEAR_ALERT,
        LO_RIOSLite_FCM_MESSAGE,
        LO_RIOSLite_FCM_RESPONSE,
        LO_RIOSLite_GENERIC_CMD = LO_RIOSLite_GCM_MESSAGE,
        LO_RIOSLite_REMOTE_WIPE = LO_RIOSLite_GCM_REMOTEWIPE,
        LO_RIOSLite_FORCE_LOGOUT = LO_RIOSLite_LOGOFF,
        LO_RIOSLite_FCM_SEND = LO_RIOSLite_FCM_MESSAGE
    }

    public enum RIOSLitePDU 
    { 
        State = 1
    }

    public enum RIOSLiteIE
    {
        Unknown,
        DeviceID,
        GPSLat,
        GPSLong,
        BatteryLevel,
        SignalStrength,
    }
}
