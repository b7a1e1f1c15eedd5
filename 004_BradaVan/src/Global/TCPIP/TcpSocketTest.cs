using System.Net.Sockets;

namespace BradaVan.Global.TCPIP
{
	/// <summary>Whether a TCP connection to host:port can be made within 3 s.</summary>
	public static class TcpSocketTest
	{
		public static bool Test(string host, int port)
		{
			try
			{
				using (var client = new TcpClient())
					return client.ConnectAsync(host, port).Wait(3000) && client.Connected;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
