/*
 * A factory that never offers a decoder. TryCreate returns false, so RtspClient keeps its current
 * decoder and video format and ignores the one produced here.
 */
namespace BradaVan.Common.Audio.Rtsp.RtpFrameDecoders
{
    public class NullRtpFrameDecoderFactory : IRtpFrameDecoderFactory
    {
        public bool TryCreate(string rtpMap, string mVideo0, out RtspVideoFormat videoFormat, out RtpFrameDecoder rtpFrameDecoder, out bool wireUpFrameComplete)
        {
            wireUpFrameComplete = false;
            videoFormat = RtspVideoFormat.Unknown;
            rtpFrameDecoder = new NullRtpFrameDecoder();
            return false;
        }
    }
}
