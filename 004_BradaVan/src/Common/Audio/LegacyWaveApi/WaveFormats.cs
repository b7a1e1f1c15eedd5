/*
 * Audio sample encodings, valued as the standard WAVE format tags for integer PCM and float.
 */
namespace BradaVan.Common.Audio.LegacyWaveApi
{
	public enum WaveFormats
	{
		Pcm	= 1,
		Float	= 3,
	}
}
