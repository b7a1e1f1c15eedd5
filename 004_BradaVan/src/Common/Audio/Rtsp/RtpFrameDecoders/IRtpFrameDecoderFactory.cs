/*
 * Factory contract that tries to build an RtpFrameDecoder from rtpMap and mVideo0, also reporting
 * the video format and a wireUpFrameComplete flag.
 */
namespace BradaVan.Common.Audio.Rtsp.RtpFrameDecoders
{
	public interface IRtpFrameDecoderFactory
	{
		 bool TryCreate(string rtpMap,  string mVideo0, out RtspVideoFormat  videoFormat, out RtpFrameDecoder  rtpFrameDecoder, out bool  wireUpFrameComplete);
		
	}
}
