using System.Collections.Generic;
using BradaVan.Common.Audio.Codecs.XLaw;
using BradaVan.Common.Audio.Rtsp.RtpAudioDecoders;
using BradaVan.Common.Audio.Utils;
using Xunit;

namespace RIOS.Tests
{
	public class AudioTests
	{
		private static short[] Samples(byte[] pcm)
		{
			var s = new short[pcm.Length / 2];
			for (int i = 0; i < s.Length; i++)
				s[i] = (short)(pcm[2 * i] | (pcm[2 * i + 1] << 8));
			return s;
		}

		[Fact]
		public void MuLawDecodesKnownG711CodeWords()
		{
			byte[] pcm;
			MuLawDecoder.Decode(new byte[] { 0xFF, 0x7F, 0x80, 0x00, 0xEF, 0x6F, 0xF0 }, out pcm);
			Assert.Equal(new short[] { 0, 0, 32124, -32124, 132, -132, 120 }, Samples(pcm));
		}

		[Fact]
		public void PcmSamplesEncodeToMuLawAndBackThroughAudioSamples()
		{
			var pcm = new byte[] { 0x00, 0x00, 0xFF, 0x7F, 0x00, 0x80, 0x84, 0x00 };
			var samples = new AudioSamples(AudioSamplesFormat.Pcm8K16, pcm, default(System.DateTime));
			Assert.Equal(new byte[] { 0xFF, 0x80, 0x00, 0xEF }, samples.DataMuLaw);

			var back = new AudioSamples(AudioSamplesFormat.MuLaw, samples.DataMuLaw, default(System.DateTime));
			Assert.Equal(new short[] { 0, 32124, -32124, 132 }, Samples(back.DataPcm8K16));
		}

		[Fact]
		public void CombinerInterleavesLeftAndRightWhenBothHaveAudio()
		{
			var combiner = new AudioCombiner();
			var got = new List<byte[]>();
			combiner.StereoAudioReady += (s, e) => got.Add(e.StereoAudioBuffer.GetSubset(0, e.Count));

			combiner.ProcessAudio(0, new byte[] { 1, 2, 3 }, 0, 3);
			Assert.Empty(got);
			combiner.ProcessAudio(1, new byte[] { 9, 11, 12, 13 }, 1, 2);

			Assert.Equal(new[] { new byte[] { 1, 11, 2, 12 } }, got);
		}

		[Fact]
		public void CombinerPlaysOneChannelAgainstSilenceOnceItWaitedTooLong()
		{
			var combiner = new AudioCombiner();
			var got = new List<byte[]>();
			combiner.StereoAudioReady += (s, e) => got.Add(e.StereoAudioBuffer.GetSubset(0, e.Count));

			combiner.ProcessAudio(1, new byte[AudioCombiner.MaxWait], 0, AudioCombiner.MaxWait);
			Assert.Empty(got);
			combiner.ProcessAudio(1, new byte[] { 5, 6 }, 0, 2);

			Assert.Equal(new[] { new byte[] { 0xFF, 0, 0xFF, 0 } }, got);
		}
	}
}
