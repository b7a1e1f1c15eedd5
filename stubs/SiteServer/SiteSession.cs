// One client link of the stand-in site server (see SiteServer.cs): reads BSCI frames and sends answers.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace RIOS.SiteServer
{
	public class SiteSession
	{
		private readonly TcpClient tcp;
		private Stream stream;
		private readonly object sendLock = new object();

		public string UserName { get; internal set; }
		public uint AssetID { get; internal set; }
		public bool LoggedOn { get; internal set; }
		public uint SessionFlags { get; internal set; }
		public int KeepAlives { get; internal set; }

		internal SiteSession(TcpClient tcp)
		{
			this.tcp = tcp;
		}

		/// <summary>Reads frames (int32 size including the 8-byte header, int32 code) until the link ends.</summary>
		internal void Run(SiteServer server, X509Certificate2 cert)
		{
			try
			{
				stream = tcp.GetStream();
				if (cert != null)
				{
					var ssl = new SslStream(stream, false, (o, c, ch, e) => true);
					ssl.AuthenticateAsServer(cert, true, SslProtocols.Tls12, false);
					stream = ssl;
				}
				byte[] head = new byte[8];
				while (ReadAll(head, 0, 8))
				{
					int size = BitConverter.ToInt32(head, 0);
					if (size < 8)
						break;
					byte[] frame = new byte[size];
					Buffer.BlockCopy(head, 0, frame, 0, 8);
					if (!ReadAll(frame, 8, size - 8))
						break;
					server.Handle(this, (BSCI_MESSAGE_CODES)(frame[4]), frame);
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is AuthenticationException)
			{
			}
			Close();
			server.Closed(this);
		}

		private bool ReadAll(byte[] buf, int offset, int count)
		{
			while (count > 0)
			{
				int n = stream.Read(buf, offset, count);
				if (n <= 0)
					return false;
				offset += n;
				count -= n;
			}
			return true;
		}

		public void Send(byte[] frame)
		{
			try
			{
				lock (sendLock)
					stream.Write(frame, 0, frame.Length);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException)
			{
			}
		}

		/// <summary>Drops the link, as a server going down does.</summary>
		public void Close()
		{
			LoggedOn = false;
			tcp.Close();
		}

		public override string ToString()
		{
			return string.Format("{0} (asset 0x{1:X8})", UserName ?? "-", AssetID);
		}
	}
}
