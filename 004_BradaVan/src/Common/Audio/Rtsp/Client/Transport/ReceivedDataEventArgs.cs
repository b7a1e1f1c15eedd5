/*
 * Carries a received byte buffer together with a separate size value, both fixed at construction.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
	public class ReceivedDataEventArgs : EventArgs
	{
		public readonly byte[] Buffer;
		public readonly int BufferSize;

		public ReceivedDataEventArgs(byte[] buffer, int bufferSize)
		{
			Buffer = buffer;
			BufferSize = bufferSize;
		}
	}
}
