/*
 * Event data for RtspClient, with one constructor per event kind: progress text, a JPEG frame with
 * timestamp, a raw RTP packet wrapped as RtspDataPacket, or audio samples with timestamp.
 * Properties the chosen constructor does not set stay null or default.
 */
using System;

using BradaVan.Common.Audio.Rtsp.RtpAudioDecoders;

namespace BradaVan.Common.Audio.Rtsp.Client
{
	public class RtspClientEventArgs : EventArgs
	{
		public RtspClientEventArgs(string sessionProgressText)
		{
			SessionProgressText = sessionProgressText;
		}

		public RtspClientEventArgs(byte[] jpgFrame, DateTime timeStamp)
		{		
			JpgFrame = jpgFrame;
			TimeStamp = timeStamp;
		}

		public RtspClientEventArgs(byte[] rtpData, int channel, SdpBlock sdp)
		{
			RtspDataPacket = new RtspDataPacket(rtpData, channel, sdp);
		}

		public RtspClientEventArgs(AudioSamples audioSamples, DateTime timeStamp)
		{
			Samples = audioSamples;
			TimeStamp = timeStamp;
		}

		public string SessionProgressText { get; }
		public RtspDataPacket RtspDataPacket { get; }
		public byte[] JpgFrame { get; }
		public DateTime TimeStamp { get; }
		public AudioSamples Samples { get; }
	}
}
