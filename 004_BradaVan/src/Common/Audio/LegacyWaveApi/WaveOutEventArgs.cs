using System;

namespace BradaVan.Common.Audio.LegacyWaveApi
{
	public class WaveOutEventArgs : EventArgs
	{
	}
}
