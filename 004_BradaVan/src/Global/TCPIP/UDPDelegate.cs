/*
 * Event signature passing the raising UDP instance and its UDPEventArgs to each handler.
 */
namespace BradaVan.Global.TCPIP
{
	public delegate void UDPDelegate(UDP Sender, UDPEventArgs e);
}
