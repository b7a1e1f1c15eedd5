/*
 * Video codec kinds for RTSP streams; Unknown is 0 and the others follow in order.
 */
namespace BradaVan.Common.Audio.Rtsp
{
	public enum RtspVideoFormat
	{
		Unknown		= 0,
		Mp4Ves			,
		H264			,
		Jpeg
	}
}
