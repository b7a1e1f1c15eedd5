// File transfers (module FileTransferApplet, v1 FTSPDU and v2 FTS_Message) of the stand-in site server (see
// SiteServer.cs), standing in for the site's file transfer service: it keeps the transfer requests clients send
// and passes v1 ones and their status between sender and recipients, lists v2 ones in the mailbox and transfer
// list and announces new ones to their recipients, and it keeps the files over HTTP on loopback:
// POST /src=..;guid=..&tid=..&fid=<32 hex>&rid=..&ftsclient=1 stores the body under fid, GET returns it or 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using BradaVan.RIOS.CHW.FTS;
using BradaVan.RIOS.CHWCommon;
using bradavan.rios.fts;
using ProtoBuf;

namespace RIOS.SiteServer
{
	public class FileTransfers
	{
		public const int DefaultPort = 5917;

		private readonly SiteServer server;
		private readonly List<IE_TransRequest> requests = new List<IE_TransRequest>();
		private readonly List<FTS_TransRequest> bundles = new List<FTS_TransRequest>();
		private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		private HttpListener http;

		public FileTransfers(SiteServer server)
		{
			this.server = server;
		}

		/// <summary>Serves the files on http://127.0.0.1:port/ (0 = a free port) and gives the port.</summary>
		public int Start(int port)
		{
			if (port == 0)
			{
				var free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
			}
			http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + port + "/");
			http.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			return port;
		}

		public void Stop()
		{
			http?.Close();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext c;
				try
				{
					c = http.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}
				try
				{
					string fid = Regex.Match(c.Request.RawUrl, "fid=([0-9a-fA-F]{32})").Groups[1].Value.ToLowerInvariant();
					byte[] body = null;
					if (c.Request.HttpMethod == "POST")
					{
						var ms = new MemoryStream();
						c.Request.InputStream.CopyTo(ms);
						lock (files)
							files[fid] = ms.ToArray();
						body = new byte[0];
					}
					else
						lock (files)
							files.TryGetValue(fid, out body);
					c.Response.StatusCode = body == null ? 404 : 200;
					if (body != null)
						c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
				catch (Exception e) when (e is IOException || e is HttpListenerException)
				{
				}
			}
		}

		private static IEnumerable<uint> Recipients(IE_TransRequest r)
		{
			return r.Destinations.Assets.Select(a => a.AssetID.CPPID);
		}

		private void Send(IEnumerable<uint> assets, byte[] pdu)
		{
			foreach (SiteSession to in server.Sessions.Where(x => x.LoggedOn && assets.Contains(x.AssetID)))
				to.SendModule(RIOSConst.MODULE_FTS, pdu);
		}

		private static byte[] Status(FTSPDUCODE code, Guid request, FTS_REQUEST_STATUS state)
		{
			return new FTSPDU(code) { MessageID = Guid.NewGuid(), RequestID = request, RequestState = state }.Encode(FTSIE.FTSPDU).ToArray();
		}

		/// <summary>
		/// v2 (FTS_Message after the marker byte 150): transfer requests are kept, and a new one is announced to its
		/// recipients (FTS_Notification); the mailbox (asked on the file
		/// transfer link, which asks nothing but to abort its transfers once logged on) and the transfer list
		/// (GET_MY_PACKAGES) hold the requests the user's assets send or receive. Answers go after the byte
		/// FTSPDUCODE_MAILBOX_NOTIFY, by which App tells them from v1 PDUs.
		/// </summary>
		private void HandleV2(SiteSession s, FTS_Message msg)
		{
			var mine = new HashSet<uint>(server.Sessions.Where(x => x.LoggedOn && x.UserName == s.UserName && x.AssetID != 0).Select(x => x.AssetID)) { msg.SenderID };
			mine.Remove(0);
			var ans = new FTS_Message { OpCode = FTS_Command.FTS_GetTransferList };
			lock (requests)
			{
				switch (msg.OpCode)
				{
					case FTS_Command.FTC_TRANSFER_REQUEST:
						foreach (FTS_TransRequest r in msg.Bundles.Where(r => r.RequestID != null))
						{
							bool known = bundles.RemoveAll(b => b.RequestID.SequenceEqual(r.RequestID)) > 0;
							bundles.Add(r);
							if (known)
								continue;
							Send(r.Destinations.Select(d => d.asset_id), V2(new FTS_Message { OpCode = FTS_Command.FTS_Notification, Notification = new Notification_Message { fts_req = r } }));
						}
						return;
					case FTS_Command.FTS_Abort_File_Transfers:
					case FTS_Command.FTS_GetMailbox:
						ans.OpCode = FTS_Command.FTS_GetMailbox;
						break;
					case FTS_Command.GET_MY_PACKAGES:
					case FTS_Command.FTS_GetTransferList:
						break;
					default:
						return;
				}
				ans.Bundles.AddRange(bundles.Where(b => mine.Contains(b.SenderID) || b.Destinations.Any(d => mine.Contains(d.asset_id))));
			}
			s.SendModule(RIOSConst.MODULE_FTS, V2(ans));
		}

		private static byte[] V2(FTS_Message msg)
		{
			var ms = new MemoryStream();
			ms.WriteByte((byte)FTSPDUCODE.FTSPDUCODE_MAILBOX_NOTIFY);
			Serializer.Serialize(ms, msg);
			return ms.ToArray();
		}

		internal void Handle(SiteSession s, byte[] payload)
		{
			if (payload.Length > 0 && payload[0] == 150)
			{
				HandleV2(s, Serializer.Deserialize<FTS_Message>(new MemoryStream(payload, 1, payload.Length - 1)));
				return;
			}
			var pdu = new FTSPDU();
			if (!pdu.Decode(FTSIE.FTSPDU, payload))
				return;
			lock (requests)
			{
				IE_TransRequest req = requests.FirstOrDefault(r => r.RequestID == pdu.RequestID);
				switch (pdu.Code)
				{
					case FTSPDUCODE.FTSPDUCODE_MAILBOX_REQUEST:
					case FTSPDUCODE.FTSPDUCODE_MAILBOX_AUTO:
						var box = new FTSPDU(pdu.Code) { MessageID = Guid.NewGuid(), RequestList = requests.Where(r => r.SenderID == s.AssetID || Recipients(r).Contains(s.AssetID)).ToArray() };
						s.SendModule(RIOSConst.MODULE_FTS, box.Encode(FTSIE.FTSPDU).ToArray());
						break;
					case FTSPDUCODE.FTSPDUCODE_TRANSFER_REQUEST:
						req = pdu.TransferRequest;
						if (req == null)
							return;
						requests.Add(req);
						s.SendModule(RIOSConst.MODULE_FTS, Status(FTSPDUCODE.FTSPDUCODE_TRANSFER_ACK, req.RequestID, FTS_REQUEST_STATUS.PENDING));
						Send(Recipients(req), payload);
						break;
					case FTSPDUCODE.FTSPDUCODE_TRANS_STATUS:
						if (req == null)
							return;
						// The sender reports each file up (READY); once all are here the recipients may fetch them.
						if (pdu.TranState == FTS_TRANS_STATUS.READY && s.AssetID == req.SenderID)
						{
							lock (files)
								if (!req.Files.All(f => files.ContainsKey(FTSUtils.guidStr(f.ID))))
									return;
							Send(Recipients(req), Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, req.RequestID, FTS_REQUEST_STATUS.AVAILABLE));
						}
						else if (pdu.TranState == FTS_TRANS_STATUS.DELIVERED || pdu.TranState == FTS_TRANS_STATUS.ERROR)
							Send(new[] { req.SenderID }, payload);
						break;
					case FTSPDUCODE.FTSPDUCODE_DELETE_REQUEST:
						if (req == null)
							return;
						requests.Remove(req);
						Send(Recipients(req).Concat(new[] { req.SenderID }), Status(FTSPDUCODE.FTSPDUCODE_REQUEST_STATUS, req.RequestID, FTS_REQUEST_STATUS.DELETED));
						break;
				}
			}
		}
	}
}
