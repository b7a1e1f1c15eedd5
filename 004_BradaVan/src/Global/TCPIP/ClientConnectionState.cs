/*
 * TCP client connection states numbered 0 to 8, plus alias names that map onto the same numeric
 * values.
 */
namespace BradaVan.Global.TCPIP
{
	public enum ClientConnectionState 
	{
		DISCONNECTED=0,
		CONNECTED =1,
		CONNECTING =2,
		DISCONNECTING =3,
		WAITING =4,
		NONE =5,
		FAILED =6,
		BUSY =7,
		LOGGED_IN =8,
		// The names callers use for the same states.
		cstDisconnected = DISCONNECTED, stDisconnected = DISCONNECTED, CCS_NOT_CONNECTED = DISCONNECTED, Disconnected = DISCONNECTED,
		cstConnected = CONNECTED, stConnected = CONNECTED, Connected = CONNECTED,
		cstConnecting = CONNECTING, stConnecting = CONNECTING, CCS_CONNECTING = CONNECTING, Connecting = CONNECTING,
		cstIdle = WAITING,
		cstBusy = BUSY,
		stLoggedIn = LOGGED_IN,
		/// <summary>
		/// Each alias has the same value as its target, so the two compare equal, and ToString on
		/// such a value may return either name.
		/// </summary>
		stFailureNoRetry = FAILED
	}

}
