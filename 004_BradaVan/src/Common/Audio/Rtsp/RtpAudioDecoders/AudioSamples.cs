/*
 * Holds one audio block in the format it was created with and converts on demand. Reading the
 * other format's property encodes or decodes on first access and caches the result in its field,
 * so later reads return the same array.
 */
using System;
using BradaVan.Common.Audio.Codecs.XLaw;

namespace BradaVan.Common.Audio.Rtsp.RtpAudioDecoders
{
	public class AudioSamples
	{
		private byte[] _dataMuLaw;
		private byte[] _dataPcm8K16;

		public AudioSamples(AudioSamplesFormat format, byte[] samples, DateTime timeStamp)
		{
			// Any other format value stores no data, so both properties return null.
			switch (format)
			{
				case AudioSamplesFormat.MuLaw:
					_dataMuLaw = samples;
					break;
				case AudioSamplesFormat.Pcm8K16:
					_dataPcm8K16 = samples;
					break;
			}

			TimeStamp = timeStamp;
			OriginalFormat = format;
		}

		public byte[] DataMuLaw
		{
			get
			{
				if (_dataMuLaw != null)
					return _dataMuLaw;

				if (_dataPcm8K16 != null)
				{
					_dataMuLaw = MuLawEncoder.MuLawEncode(_dataPcm8K16);
					return _dataMuLaw;
				}

				return null;
			}
		}

		public byte[] DataPcm8K16
		{
			get
			{
				if (_dataPcm8K16 != null)
					return _dataPcm8K16;

				if (_dataMuLaw != null)
				{
					MuLawDecoder.Decode(_dataMuLaw, out _dataPcm8K16);
					return _dataPcm8K16;
				}

				return null;
			}
		}

		public DateTime TimeStamp { get; }

		public AudioSamplesFormat OriginalFormat { get; }
	}
}
