using System;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
	/// <summary>
	/// Holds the most recent frame of a stream along with its arrival time.
	/// </summary>
	public class TVideoStream
	{
		public TRIOS_MediaBlock LastFrame;
		public DateTime LastFrameTimestamp;
		public StreamDirection Direction;
		public bool IsActive;

		public override string ToString()
		{
			// Falls back to the type name if no frame has been received yet.
			return LastFrame == null ? base.ToString() : LastFrame.ToString();
		}
	}
}
