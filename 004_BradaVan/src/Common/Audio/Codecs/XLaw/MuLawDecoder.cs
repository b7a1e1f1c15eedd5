namespace BradaVan.Common.Audio.Codecs.XLaw
{
	/// <summary>
	/// G.711 mu-law to 16-bit linear PCM.
	/// </summary>
	public static class MuLawDecoder
	{
		public static short MuLawToLinearSample(byte code)
		{
			int u = ~code & 0xFF;
			int exponent = (u >> 4) & 0x07;
			int magnitude = (((u & 0x0F) << 3) + 0x84) << exponent;
			return (short)((u & 0x80) != 0 ? 0x84 - magnitude : magnitude - 0x84);
		}

		/// <summary>
		/// Each code byte gives one sample, written little-endian into two output bytes.
		/// </summary>
		public static void Decode(byte[] data, out byte[] decoded)
		{
			decoded = new byte[data.Length * 2];
			for (int i = 0; i < data.Length; i++)
			{
				short sample = MuLawToLinearSample(data[i]);
				decoded[2 * i] = (byte)sample;
				decoded[2 * i + 1] = (byte)(sample >> 8);
			}
		}
	}
}
