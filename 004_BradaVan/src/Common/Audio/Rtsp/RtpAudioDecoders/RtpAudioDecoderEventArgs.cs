/*
 * Wraps a mu-law payload as AudioSamples tagged MuLaw, storing the same timestamp both in the
 * samples and on the event.
 */
using System;

namespace BradaVan.Common.Audio.Rtsp.RtpAudioDecoders
{
	public class RtpAudioDecoderEventArgs : EventArgs
	{
        public RtpAudioDecoderEventArgs(byte[] muLawAudioBuffer, DateTime timeStamp)
		{
			Samples = new AudioSamples(AudioSamplesFormat.MuLaw, muLawAudioBuffer, timeStamp);
			TimeStamp = timeStamp;
		}

		public AudioSamples Samples { get; }
		public DateTime TimeStamp { get; }
	}
}
