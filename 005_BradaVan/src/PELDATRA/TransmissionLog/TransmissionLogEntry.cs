/*
 * Holds one transmission log row; callers set the port, unit, zone, channel, network and time
 * fields, while Direction and BackgroundColor are computed from the entry rather than stored.
 */
using System;
using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.TransmissionLog
{
    public class TransmissionLogEntry
    {
        public uint Position { get; set; }
        public uint TransmissionId { get; set; }

        public AssetID ThisPort { get; set; }
        public AssetID OtherPort { get; set; }

        public uint Flags { get; set; }
        public string ThisPortName { get; set; }
        public string UnitId { get; set; }
        public string Zone { get; set; }
        public string Channel { get; set; }
        public string PatchName { get; set; }
        public uint NetId { get; set; }
        public string Direction { get
		{
			// Any set LOGENTRY_TX bit in Flags gives TX; with that bit clear the entry reads as
			// RX.
			return ((Flags & (uint)bradavan.transcoder.relay.TransmissionLogEntryFlags.LOGENTRY_TX) > 0) ? "TX" : "RX";
		}
	}
        public string Port { get; set; }
        public string OrigPort { get; set; }
        public DateTime Timestamp { get; set; }

	public System.Windows.Media.Color BackgroundColor
	{
		get
		{
			// Every entry reports White, whatever its fields hold.
			return System.Windows.Media.Colors.White;
		}
	}
    }
    
}
