namespace BradaVan.Common.Audio.Rtsp.Client.Transport
{
	/// <summary>
	/// Invalid is 0, so an unset field reads as Invalid. The order of members fixes their numeric
	/// values.
	/// </summary>
	public enum RtspClientTransportState {
		Invalid = 0, //Not even set, something wrong
		Waiting, //Transport inited but not connected, probably a TransportClient is running
		Connecting, //The transport is being connected
		Connected, //Full RTSP connection establisshed, we can get and play media
		Disconnecting, //we are teardown down
		Disconnected, //Fully disconnected.
		WaitingForResponse //We are teared down, but we are waiting for a pending response.
	}
}
