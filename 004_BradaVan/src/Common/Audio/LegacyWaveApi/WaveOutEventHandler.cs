/*
 * Event signature passing the raising WaveOut instance and its WaveOutEventArgs to each handler.
 */
namespace BradaVan.Common.Audio.LegacyWaveApi
{
	public delegate void WaveOutEventHandler(WaveOut sender, WaveOutEventArgs e);
}
