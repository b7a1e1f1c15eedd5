/*
 * Connection lifecycle states for the splitter, numbered 0 to 3, from Disconnected through
 * Waiting.
 */
namespace BradaVan.Common.Audio.Rtsp
{
	public enum CamSplitterState
	{
		Disconnected	= 0,
		Connecting	= 1,
		Connected	= 2,
		Waiting		= 3,
	}
}
