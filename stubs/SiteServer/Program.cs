// Start of the stand-in site server (see SiteServer.cs): SiteServer.exe [port] [-site id] [-cert file.pfx] [-ca ca.pem] [-fts httpport]
// [-video httpport] [-ports n] [-update file] user:password ...
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace RIOS.SiteServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = SiteServer.DefaultPort, ftsPort = FileTransfers.DefaultPort, ports = SitePorts.DefaultCount;
			int videoPort = VideoRelay.DefaultPort;
			string update = null;
			ushort siteId = 1;
			X509Certificate2 cert = null, ca = null;
			var users = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "-site")
					siteId = ushort.Parse(args[++i]);
				else if (args[i] == "-cert")
					cert = new X509Certificate2(args[++i]);
				else if (args[i] == "-ca")
					ca = new X509Certificate2(args[++i]);
				else if (args[i] == "-fts")
					ftsPort = int.Parse(args[++i]);
				else if (args[i] == "-video")
					videoPort = int.Parse(args[++i]);
				else if (args[i] == "-ports")
					ports = int.Parse(args[++i]);
				else if (args[i] == "-update")
					update = args[++i];
				else if (args[i].Contains(":"))
					users.Add(args[i]);
				else
					port = int.Parse(args[i]);
			}
			var server = new SiteServer(siteId, users, ports) { Certificate = cert, CACertificate = ca };
			if (update != null)
				server.Update.Offer(File.ReadAllBytes(update));
			server.MessageReceived += (s, code) => Console.WriteLine("{0} {1}: {2}", DateTime.Now.ToString("T"), s, code);
			server.SessionClosed += s => Console.WriteLine("{0} {1}: closed", DateTime.Now.ToString("T"), s);
			int bsci = server.Start(port), files = server.Files.Start(ftsPort), video = server.Relay.Start(videoPort);
			Console.WriteLine("Site {0} listening on 127.0.0.1:{1}{2}, files on http://127.0.0.1:{3}/; Enter stops.", siteId, bsci, cert != null ? " (TLS)" : "", files);
			Console.WriteLine("Live video on http{0}://127.0.0.1:{1}/ from the camera<asset> folders here.", cert != null ? "s" : "", video);
			Console.ReadLine();
			server.Stop();
		}
	}
}
