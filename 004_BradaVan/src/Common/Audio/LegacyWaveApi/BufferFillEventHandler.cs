/*
 * Callback signature handing subscribers a native memory pointer together with an integer size.
 */
namespace BradaVan.Common.Audio.LegacyWaveApi
{
	public delegate void BufferFillEventHandler(System.IntPtr data, int size);
}
