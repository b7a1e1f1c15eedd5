namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
	/// <summary>
	/// Supported transports;
	/// TCP, UDP or HTTP.
	/// </summary>
	public enum RtspTransportType {
			/// <summary>
			/// Tcp is 0 and therefore the default.
			/// </summary>
			Tcp, Udp, Http
	}
}
