/*
 * A frame decoder that discards every RTP packet and never completes a frame.
 */
namespace BradaVan.Common.Audio.Rtsp.RtpFrameDecoders
{
	public class NullRtpFrameDecoder : RtpFrameDecoder
	{
		public override void ProcessRtp(byte[] data)
		{
		}
	}
}
