/*
 * Bundles one RTP packet, its channel number and the session's SDP, as passed out through
 * RtspClient.NewPacket.
 */
namespace BradaVan.Common.Audio.Rtsp
{
	public class RtspDataPacket
	{
		public RtspDataPacket(byte[] rtpData, int channel, SdpBlock sdp)
		{
		    RTPData = rtpData;
			Channel = channel;
			SDP = sdp;
		}
		public byte[] RTPData { get; }
	    public int Channel { get; }
	    public SdpBlock SDP { get; }
	}
}
