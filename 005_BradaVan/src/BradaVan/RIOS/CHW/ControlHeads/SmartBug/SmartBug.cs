/*
 * SmartBug command codes 900 to 908, a single state PDU code, and connection-status bits.
 */
using System.Windows.Threading;
using System.Windows;

namespace BradaVan.RIOS.CHW.ControlHeads.SmartBug
{
	public enum SmartBugLOCommand
    {
        LO_SMARTBUG_START_AUDIO = 900,
        LO_SMARTBUG_STOP_AUDIO,
        LO_SMARTBUG_START_VIDEO,
        LO_SMARTBUG_STOP_VIDEO,
        LO_SMARTBUG_START_GPS,
        LO_SMARTBUG_STOP_GPS,
        LO_SMARTBUG_COMMAND,
        LO_SMARTBUG_STATUS,
        LO_SMARTBUG_ID
    }

    public enum SmartBugPDU 
    { 
        State = 1
    }
    
    /// <summary>
    /// Each value is its own bit, so states combine with |: location plus audio is 5, and without
    /// [Flags] its ToString gives "5".
    /// </summary>
    public enum SmartBugConnectionStatus
    {
        LocationConnected=1,
        VideoConnected=2,
        AudioConnected=4,
        ConsoleConnected=8
    }
}
