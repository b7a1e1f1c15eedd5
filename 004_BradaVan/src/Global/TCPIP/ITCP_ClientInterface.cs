/*
 * Contract for a TCP client: connect by IP and port, send bytes or text with plain and Sync send
 * variants, pull received data, disconnect with a reason, and expose connection state and settings
 * such as WaitTime and AutoConnect.
 */
namespace BradaVan.Global.TCPIP
{
	/// <summary>
	/// Information about the TCP ClientNetwork interface.
	/// Public Interface of TCP_Client.
	/// </summary>
	public interface  ITCP_ClientInterface 
	{
		
		void Connect();
		void Connect(string ip, ushort port);
		string ConnectionStateText {get;}
		ClientConnectionState CState {get;  }
		void Disconnect(string reason);
		byte[] GetData();
		string IP{get;set;}
		string LastDisconnectReason{get;}
		ushort LocalPort{get;set;}
		ushort Port{get;set;}
		void Send(byte[] buffer);
		void Send(byte[] buffer,int size);
		void SendSync(byte[] buffer);
		void SendSync(byte[] buffer, int size);
		void SendText(string text);
		ushort WaitTime{get;set;}
		bool AutoConnect {get;set;}
	}
}
