namespace BradaVan.Common.Audio.Codecs.XLaw
{
	/// <summary>
	/// 16-bit linear PCM to G.711 mu-law.
	/// </summary>
	public static class MuLawEncoder
	{
		private const int Bias = 0x84;
		private const int Clip = 32635;

		public static byte LinearToMuLawSample(short sample)
		{
			int value = sample;
			int sign = 0;
			if (value < 0)
			{
				sign = 0x80;
				value = -value;
			}
			if (value > Clip)
				value = Clip;
			value += Bias;

			int exponent = 7;
			while (exponent > 0 && (value & (0x4000 >> (7 - exponent))) == 0)
				exponent--;
			int mantissa = (value >> (exponent + 3)) & 0x0F;
			return (byte)~(sign | (exponent << 4) | mantissa);
		}

		/// <summary>
		/// Reads little-endian 16-bit samples, two bytes per output code.
		/// </summary>
		public static byte[] MuLawEncode(byte[] pcm)
		{
			var encoded = new byte[pcm.Length / 2];
			for (int i = 0; i < encoded.Length; i++)
				encoded[i] = LinearToMuLawSample((short)(pcm[2 * i] | (pcm[2 * i + 1] << 8)));
			return encoded;
		}
	}
}
