/*
 * Server event kinds numbered 0 to 3, where Data is an alias of CLIENT_DATA_RECEIVED (2).
 */
namespace BradaVan.Global.TCPIP
{
	public enum TCP_ServerEventCode 
	{
		CLIENT_CONNECTED =0,
		CLIENT_DISCONNECTED =1,
		CLIENT_DATA_RECEIVED =2,
		CLIENT_REJECTED =3,
		Data = CLIENT_DATA_RECEIVED
	}
}
