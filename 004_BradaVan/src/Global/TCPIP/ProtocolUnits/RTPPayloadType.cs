namespace BradaVan.Global.TCPIP.ProtocolUnits
{
	/// <summary>RTP payload types (RFC 3551).</summary>
	public enum RTPPayloadType
	{
		MuLaw = 0
	}
}
