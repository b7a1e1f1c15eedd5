/*
 * Parses each buffer as an RTP packet and raises NewAudioBlock with its payload only when the
 * payload type is mu-law. The block is stamped with local receive time, and other payload types
 * are dropped.
 */
using System;
using BradaVan.Global.TCPIP.ProtocolUnits;

namespace BradaVan.Common.Audio.Rtsp.RtpAudioDecoders
{
	class RtpAudioDecoder
	{
		public event EventHandler<RtpAudioDecoderEventArgs> NewAudioBlock;

		internal void ProcessRtp(byte[] buffer)
		{
			var packet = new RTPPacket(buffer);

			if (packet.PayloadType == RTPPayloadType.MuLaw)
			{
				NewAudioBlock?.Invoke(this, new RtpAudioDecoderEventArgs(packet.PayloadData.Data, DateTime.Now));
			}
		}
	}
}
