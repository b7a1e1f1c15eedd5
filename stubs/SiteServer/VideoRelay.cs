// The video relay of the stand-in site server (see SiteServer.cs), standing in for the site's MJPEG server that
// the video viewer's live tiles and recorders open: GET /port<N>/mjpegserver/<session>/<asset> is answered with a
// multipart/x-mixed-replace stream of the JPEG files (*.jpg, in name order, over and over, FrameInterval ms apart)
// in the folder camera<asset> of Folder, the asset's ID in decimal as in the URL (camera65538); 404 when that
// folder holds none, and the stream ends once it holds none. TLS with the site's certificate when it has one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace RIOS.SiteServer
{
	public class VideoRelay
	{
		public const int DefaultPort = 5916;
		private const string Boundary = "rios-frame";

		private readonly SiteServer server;
		private readonly List<TcpClient> viewers = new List<TcpClient>();
		private TcpListener listener;

		public VideoRelay(SiteServer server)
		{
			this.server = server;
		}

		/// <summary>The folder that holds the camera&lt;asset&gt; folders; the working folder unless set.</summary>
		public string Folder { get; set; } = ".";
		public int FrameInterval { get; set; } = 100;

		/// <summary>Listens on 127.0.0.1:port (0 = a free port) and gives the port.</summary>
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		/// <summary>Stops listening and ends the streams being sent.</summary>
		public void Stop()
		{
			listener?.Stop();
			lock (viewers)
				viewers.ForEach(v => v.Close());
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient viewer = listener.AcceptTcpClient();
					lock (viewers)
						viewers.Add(viewer);
					new Thread(() => Serve(viewer)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
				// Stop() ends the listener.
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private string[] Frames(string asset)
		{
			string dir = Path.Combine(Folder, "camera" + asset);
			return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.jpg").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
		}

		private void Serve(TcpClient viewer)
		{
			try
			{
				Stream s = viewer.GetStream();
				if (server.Certificate != null)
				{
					var ssl = new SslStream(s);
					ssl.AuthenticateAsServer(server.Certificate, false, SslProtocols.Tls12, false);
					s = ssl;
				}
				var request = new StreamReader(s, Encoding.ASCII);
				Match m = Regex.Match(request.ReadLine() ?? "", @"^GET /port\d+/mjpegserver/[^/ ]+/(\d+) HTTP/");
				while (!string.IsNullOrEmpty(request.ReadLine()))
				{
				}
				string[] frames = m.Success ? Frames(m.Groups[1].Value) : new string[0];
				if (frames.Length == 0)
				{
					Write(s, "HTTP/1.0 404 Not Found\r\nContent-Length: 0\r\n\r\n");
					return;
				}
				Write(s, "HTTP/1.0 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=" + Boundary + "\r\nCache-Control: no-cache\r\n\r\n");
				for (; frames.Length > 0; frames = Frames(m.Groups[1].Value))
					foreach (string f in frames)
					{
						byte[] jpeg = File.ReadAllBytes(f);
						Write(s, "--" + Boundary + "\r\nContent-Type: image/jpeg\r\nContent-Length: " + jpeg.Length + "\r\n\r\n");
						s.Write(jpeg, 0, jpeg.Length);
						Write(s, "\r\n");
						Thread.Sleep(FrameInterval);
					}
				Write(s, "--" + Boundary + "--\r\n");
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is AuthenticationException || e is UnauthorizedAccessException)
			{
				// The viewer went, or the frame did.
			}
			finally
			{
				lock (viewers)
					viewers.Remove(viewer);
				viewer.Close();
			}
		}

		private static void Write(Stream s, string text)
		{
			byte[] b = Encoding.ASCII.GetBytes(text);
			s.Write(b, 0, b.Length);
		}
	}
}
