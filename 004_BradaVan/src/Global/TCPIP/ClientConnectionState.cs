namespace BradaVan.Global.TCPIP
{
	public enum ClientConnectionState 
	{
		/// <summary>
		/// DISCONNECTED is 0, so the default value is disconnected.
		/// </summary>
		DISCONNECTED=0,
		CONNECTED =1,
		CONNECTING =2,
		DISCONNECTING =3,
		WAITING =4,
		NONE =5,
		FAILED =6
	}

}
