/*
 * Carries one RTP packet's bytes and the channel it arrived on; RtspClient routes on Channel 0 or
 * 1.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
	public class RtpReceivedEventArgs : EventArgs
	{
		public RtpReceivedEventArgs(byte[] rtp, int channel)
		{
			RtpBuffer = rtp;
			Channel = channel;
		}

		public byte[] RtpBuffer { get; }
	    public int Channel { get; }
	}
}
