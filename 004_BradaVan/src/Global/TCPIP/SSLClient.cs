using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace BradaVan.Global.TCPIP
{
	public delegate void SSL_ClientDelegate(ITCP_ClientInterface sender, TCP_Client.TCP_ClientEventArgs e);

	/// <summary>
	/// TCP_Client over TLS 1.2. The client certificate comes from CertCollection, or from
	/// LocalCertCallback when set. The server certificate is checked by the system (chain to a
	/// trusted root, name = IP) unless RemoteCertCallback decides.
	/// </summary>
	public class SSLClient : TCP_Client
	{
		public event SSL_ClientDelegate OnSSL_Client;

		public SSLClient(string ip, ushort port) : base(ip, port)
		{
			CertCollection = new X509CertificateCollection();
		}

		public X509CertificateCollection CertCollection { get; set; }
		public LocalCertificateSelectionCallback LocalCertCallback { get; set; }
		public RemoteCertificateValidationCallback RemoteCertCallback { get; set; }

		protected override Stream OpenStream(TcpClient tcp)
		{
			SslStream ssl = new SslStream(tcp.GetStream(), false, RemoteCertCallback, LocalCertCallback);
			ssl.AuthenticateAsClient(IP, CertCollection, SslProtocols.Tls12, false);
			return ssl;
		}

		protected override void RaiseClientEvent(TCP_ClientEventCode code)
		{
			if (OnSSL_Client != null)
				OnSSL_Client(this, new TCP_ClientEventArgs(code));
		}
	}
}
