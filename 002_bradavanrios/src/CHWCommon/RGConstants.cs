/*
 * Declares two private integer constants in an otherwise empty class.
 */
using BradaVan.Global.TCPIP;

namespace BradaVan.RIOS.CHWCommon
{
	public class RGConstants
	{
		private const int AUDIO_BUFFER_SIZE = 640;
		private const int NUM_USER_RIGHTS = 13;

		public RGConstants()
		{
		}
	}
}
