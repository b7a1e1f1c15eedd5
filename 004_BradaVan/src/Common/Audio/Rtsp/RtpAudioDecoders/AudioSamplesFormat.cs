namespace BradaVan.Common.Audio.Rtsp.RtpAudioDecoders
{
	public enum AudioSamplesFormat
	{
		/// <summary>
		/// G711
		/// </summary>
		MuLaw,
		
		/// <summary>
		/// Linear, 8K 16b stereo.
		/// </summary>
		Pcm8K16
	}
}
