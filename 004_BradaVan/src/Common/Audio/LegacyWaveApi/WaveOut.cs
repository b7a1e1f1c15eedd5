namespace BradaVan.Common.Audio.LegacyWaveApi
{
	/// <summary>
	/// The wave output device named by the legacy delegates; nothing calls members on it.
	/// </summary>
	public class WaveOut
	{
	}
}
