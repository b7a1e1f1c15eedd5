/*
 * Holds the destination port and network pair for a direct patch.
 */
using System.Windows;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
	public class DirectPatch
	{
		public uint DestPort;
		public uint DestNet;
		public DirectPatch(uint p, uint n) { DestPort = p; DestNet = n; }
	}
}
