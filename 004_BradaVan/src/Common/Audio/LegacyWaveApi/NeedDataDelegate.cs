namespace BradaVan.Common.Audio.LegacyWaveApi
{
	/// <summary>
	/// Internal delegate used for Thread invoking.
	/// </summary>
	internal delegate void NeedDataDelegate(WaveOutEventArgs e);
}
