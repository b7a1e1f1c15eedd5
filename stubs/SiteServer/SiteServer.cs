// Stands in for the RIOS site server that BSCIClient logs on to, which is not to be had here. It speaks
// BSCI over TCP (TLS when given a certificate) on loopback: logon request and answer, keep-alive, update
// check, net updates and module messages. It keeps what clients send (users and groups, site
// configuration, nets, scheduled transmissions, video recordings, chat, file transfers, module messages) and answers
// from that; it makes up no data of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.chat;
using bradavan.rios.config;
using bradavan.rios.gps;
using bradavan.rios.pctrl;
using bradavan.rios.rpi;
using bradavan.rios.sw;
using bradavan.rios.udb;
using bradavan.video.relay;
using ProtoBuf;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace RIOS.SiteServer
{
	public partial class SiteServer
	{
		public const int DefaultPort = 5915;
		private const int NetUpdateSize = 149, NetMemberSize = 8;

		private TcpListener listener;
		private readonly List<SiteSession> sessions = new List<SiteSession>();
		private readonly Dictionary<uint, Net> nets = new Dictionary<uint, Net>();
		private int lastNet;

		public ushort SiteID { get; private set; }
		public UserDb Users { get; private set; }
		public VideoRecordings Videos { get; private set; }
		public ScheduledTransmissions Transmissions { get; private set; }
		public ChatRooms Chat { get; private set; }
		/// <summary>File transfers; their files are served over HTTP once Files.Start is called.</summary>
		public FileTransfers Files { get; private set; }
		/// <summary>The live video of the cameras (MJPEG over HTTP) once Relay.Start is called.</summary>
		public VideoRelay Relay { get; private set; }
		public SwitchModule Switch { get; private set; }
		public GisModule Maps { get; private set; }
		/// <summary>The site's ports and the panels that show them (PCTRL, RPI).</summary>
		public SitePorts Ports { get; private set; }
		/// <summary>The site configuration, its push to clients, and the connection panel.</summary>
		public SiteConfiguration Configuration { get; private set; }
		/// <summary>The client update offered, if any.</summary>
		public ClientUpdate Update { get; private set; }
		/// <summary>The server's certificate (with private key); when set, links are TLS 1.2.</summary>
		public X509Certificate2 Certificate { get; set; }
		/// <summary>The CA certificate that issued Certificate, if given: its DER and subject go into the site configuration (CAcert).</summary>
		public X509Certificate2 CACertificate { get; set; }
		/// <summary>Module messages as clients sent them (payload after the 12-byte header), by module.</summary>
		public Dictionary<uint, List<byte[]>> ModuleMessages { get; private set; }
		/// <summary>
		/// The version in the logon answer: the client's own (BSCIClient.GetFileVersionCode of the same
		/// assembly), so the client never finds a newer one and asks for no update, unless one is offered (Update).
		/// </summary>
		public int ServerVersion { get { return Update.Version(version); } }
		private readonly int version;

		public event Action<SiteSession, BSCI_MESSAGE_CODES> MessageReceived;
		public event Action<SiteSession> SessionClosed;

		public SiteServer(ushort siteId, IEnumerable<string> users, int ports = SitePorts.DefaultCount)
		{
			SiteID = siteId;
			Ports = new SitePorts(this, ports);
			Configuration = new SiteConfiguration(this);
			Update = new ClientUpdate();
			Users = new UserDb(users, Ports);
			Videos = new VideoRecordings();
			Transmissions = new ScheduledTransmissions();
			Chat = new ChatRooms(this);
			Files = new FileTransfers(this);
			Relay = new VideoRelay(this);
			Switch = new SwitchModule(this);
			Maps = new GisModule(this);
			ModuleMessages = new Dictionary<uint, List<byte[]>>();
			Version v = typeof(MarshalUtils).Assembly.GetName().Version;
			version = v.Revision + 0x800000 + (v.Minor << 24);
		}

		/// <summary>Listens on 127.0.0.1:port (0 = a free port) and gives the port.</summary>
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			listener.Stop();
			Files.Stop();
			Relay.Stop();
			foreach (SiteSession s in Sessions)
				s.Close();
		}

		public SiteSession[] Sessions
		{
			get { lock (sessions) return sessions.ToArray(); }
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					var session = new SiteSession(listener.AcceptTcpClient());
					lock (sessions)
						sessions.Add(session);
					new Thread(() => session.Run(this, Certificate)) { IsBackground = true }.Start();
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

		internal void Closed(SiteSession s)
		{
			lock (sessions)
				sessions.Remove(s);
			if (s.UserName != null)
				Chat.Notify();
			SessionClosed?.Invoke(s);
		}

		internal void Handle(SiteSession s, BSCI_MESSAGE_CODES code, byte[] frame)
		{
			switch (code)
			{
				case BSCI_MESSAGE_CODES.BSCI_LOGON_REQ:
					Logon(s, frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_KEEPALIVE:
					s.KeepAlives++;
					if ((s.SessionFlags & (uint)BSCI_FLAGS.SESSION_FLAG_KEEPALIVE_REPLY) != 0)
						s.Send(frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_UPDATE_REQ:
					Update.Request(s, frame, ServerVersion);
					break;
				case BSCI_MESSAGE_CODES.BSCI_UPDATE_ACK:
					Update.Acknowledged(s);
					break;
				case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE_IND:
					if (s.LoggedOn)
						NetUpdate(frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE:
					if (s.LoggedOn)
						ModuleMessage(s, frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_CHAT_PICTURE:
					if (s.LoggedOn)
						Chat.Picture(s, frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX:
					if (s.LoggedOn)
						Audio(s, frame);
					break;
				case BSCI_MESSAGE_CODES.BSCI_AUDIO_ACTIVE:
					if (s.LoggedOn)
						AudioActive(frame);
					break;
			}
			MessageReceived?.Invoke(s, code);
		}

		internal static string Text(byte[] b)
		{
			int n = Array.IndexOf(b, (byte)0);
			return Encoding.ASCII.GetString(b, 0, n < 0 ? b.Length : n);
		}

		private void Logon(SiteSession s, byte[] frame)
		{
			object o = new TBSCI_LogonReq();
			MarshalUtils.ByteArrayToStructure(frame, ref o);
			var req = (TBSCI_LogonReq)o;
			string user = Text(req.Username);
			var ans = new TBSCI_LogonAns
			{
				MsgSize = 52,
				Code = (int)BSCI_MESSAGE_CODES.BSCI_LOGON_ANS,
				Result = Users.Check(user, Text(req.Password)),
				NumServers = 1,
				SiteID = SiteID,
				ServerVersion = ServerVersion,
				NumPorts = Ports.Count,
				NumPhysicalPorts = Ports.Count,
				SessionFlags = (int)req.SessionFlags
			};
			if (ans.Result == UserDb.Success)
			{
				s.UserName = user;
				s.SessionFlags = req.SessionFlags;
				if (req.LogonToAsset != 0)
					Ports.Take(s, user, req.ApplicationType);
				ans.AssetID = (int)s.AssetID;
				ans.UserRights = (int)Enum.GetValues(typeof(EN_USER_RIGHTS)).Cast<uint>().Aggregate((a, b) => a | b);
			}
			s.Send(MarshalUtils.StructureToByteArray(ans));
			if (ans.Result != UserDb.Success)
				return;
			s.LoggedOn = true;
			Chat.Joined(s);
			Configuration.Joined(s, req);
			if (s.AssetID != 0)
			{
				byte[] mine = AssetNameFrame(s);
				foreach (SiteSession other in Sessions.Where(x => x.LoggedOn))
				{
					other.Send(mine);
					if (other != s && other.AssetID != 0)
						s.Send(AssetNameFrame(other));
				}
			}
			lock (nets)
				foreach (Net net in nets.Values)
					s.Send(NetUpdateFrame(net, NET_ACTION.NET_ACTION_ADDNET));
			s.Send(MarshalUtils.StructureToByteArray(new TBSCI_Basic { MsgSize = 8, Code = (int)BSCI_MESSAGE_CODES.BSCI_LOGON_COMPLETE }));
		}

		/// <summary>ASSET_UPDATE with the asset's name (the user logged on to it) as one CI item: {asset ID, length, item}.</summary>
		private static byte[] AssetNameFrame(SiteSession s)
		{
			var ci = new TCFGItem();
			ci.SetItemCode((uint)CIID.CI_SCREEN_PORT_NAME);
			byte[] name = Encoding.ASCII.GetBytes(s.UserName), item = null;
			ci.UpdateValueBuffer(name, (uint)name.Length);
			uint size = 0;
			ci.GetBuffer(ref item, ref size, true, true);
			byte[] frame = new byte[16 + size];
			MarshalUtils.Int32ToBytes((uint)frame.Length, frame, 0);
			MarshalUtils.Int32ToBytes((uint)BSCI_MESSAGE_CODES.BSCI_ASSET_UPDATE, frame, 4);
			MarshalUtils.Int32ToBytes(s.AssetID, frame, 8);
			MarshalUtils.Int32ToBytes(size, frame, 12);
			item.CopyTo(frame, 16);
			return frame;
		}

		/// <summary>A net the client made or changed (TBSCI_NetUpdate, then members); every client hears of it.</summary>
		private void NetUpdate(byte[] frame)
		{
			object o = new TBSCI_NetUpdate();
			MarshalUtils.ByteArrayToStructure(frame, ref o);
			var nu = (TBSCI_NetUpdate)o;
			var members = new List<NetMember>();
			for (int i = 0; i < nu.NumMembers && NetUpdateSize + (i + 1) * NetMemberSize <= frame.Length; i++)
			{
				object m = new TNetMember();
				MarshalUtils.ByteArrayToStructureExt(frame, NetUpdateSize + i * NetMemberSize, ref m);
				var tm = (TNetMember)m;
				members.Add(new NetMember { net_member_type = (NetMemberType)tm.Type, priority = tm.Priority, siteID = tm.ID >> 16, portIndex = tm.ID & 0xFFFF });
			}
			var action = (NET_ACTION)nu.NetAction;
			Net net;
			lock (nets)
			{
				if (action == NET_ACTION.NET_ACTION_ADDNET)
				{
					net = new Net { net_id = NewNetID(), net_type = (NetType)nu.Type, net_enabled = true };
					nets[net.net_id] = net;
				}
				else if (!nets.TryGetValue(nu.NetID, out net))
					return;
				switch (action)
				{
					case NET_ACTION.NET_ACTION_ADDNET:
					case NET_ACTION.NET_ACTION_CHANGE_NAME:
						net.name = Text(nu.Name);
						break;
					case NET_ACTION.NET_ACTION_DELNET:
						nets.Remove(net.net_id);
						net.net_enabled = false;
						break;
					case NET_ACTION.NET_ACTION_DELMB:
						net.net_members.RemoveAll(a => members.Any(b => a.siteID == b.siteID && a.portIndex == b.portIndex && a.net_member_type == b.net_member_type));
						members.Clear();
						break;
				}
				net.net_members.InsertRange(Math.Min(nu.InsertIndex, net.net_members.Count), members);
			}
			Publish(net, action);
		}

		/// <summary>NET_UPDATE as the client reads it: TBSCI_NetUpdate, the members, then protobuf Net.</summary>
		private byte[] NetUpdateFrame(Net net, NET_ACTION action)
		{
			var pb = new MemoryStream();
			Serializer.Serialize(pb, net);
			int n = net.net_members.Count, size = NetUpdateSize + n * NetMemberSize + (int)pb.Length;
			var nu = new TBSCI_NetUpdate
			{
				MsgSize = (uint)size,
				Code = (uint)BSCI_MESSAGE_CODES.BSCI_NET_UPDATE,
				NetID = net.net_id,
				Type = (byte)net.net_type,
				Name = new byte[128],
				NetAction = (byte)action,
				NumMembers = (ushort)n
			};
			Encoding.ASCII.GetBytes(net.name ?? "").Take(127).ToArray().CopyTo(nu.Name, 0);
			byte[] frame = new byte[size];
			MarshalUtils.StructureToByteArray(nu, frame, 0);
			for (int i = 0; i < n; i++)
			{
				NetMember m = net.net_members[i];
				var tm = new TNetMember { Type = (ushort)m.net_member_type, Priority = (ushort)m.priority, ID = m.siteID << 16 | m.portIndex };
				MarshalUtils.StructureToByteArray(tm, frame, NetUpdateSize + i * NetMemberSize);
			}
			pb.ToArray().CopyTo(frame, NetUpdateSize + n * NetMemberSize);
			return frame;
		}

		/// <summary>Keeps the message for its module and hands it to the module that keeps state for it.</summary>
		private void ModuleMessage(SiteSession s, byte[] frame)
		{
			uint module = BitConverter.ToUInt32(frame, 8);
			byte[] payload = frame.Skip(12).ToArray();
			lock (ModuleMessages)
			{
				if (!ModuleMessages.ContainsKey(module))
					ModuleMessages[module] = new List<byte[]>();
				ModuleMessages[module].Add(payload);
			}
			object ans = null;
			if (module == RIOSConst.MODULE_UDB)
				ans = Users.Handle(Serializer.Deserialize<UDBOperation>(new MemoryStream(payload)), SiteID);
			else if (module == RIOSConst.MODULE_CONFIG)
				ans = Configuration.Handle(s, Serializer.Deserialize<ConfigCommand>(new MemoryStream(payload)));
			else if (module == RIOSConst.MODULE_PCTRL)
				ans = Ports.Handle(Serializer.Deserialize<PCTRLMessage>(new MemoryStream(payload)), nets);
			else if (module == RIOSConst.MODULE_RPI)
				ans = Ports.Handle(s, Serializer.Deserialize<RPI_Command>(new MemoryStream(payload)), nets, Configuration.SiteList);
			else if (module == RIOSConst.MODULE_ADISP)
				ans = Videos.Handle(Serializer.Deserialize<VideoRecorderCommand>(new MemoryStream(payload)));
			else if (module == RIOSConst.MODULE_STRAN)
				Transmissions.Handle(s, payload);
			else if (module == RIOSConst.MODULE_CHAT)
				Chat.Handle(s, Serializer.Deserialize<ChatPdu>(new MemoryStream(payload)));
			else if (module == RIOSConst.MODULE_FTS)
				Files.Handle(s, payload);
			else if (module == RIOSConst.MODULE_SW)
				Switch.Handle(Serializer.Deserialize<SwMessage>(new MemoryStream(payload)));
			else if (module == RIOSConst.MODULE_GIS)
				Maps.Handle(s, Serializer.Deserialize<MapMessage>(new MemoryStream(payload)), payload);
			if (ans is UDBOperation[] each)
				foreach (UDBOperation a in each)
					s.SendModule(module, a);
			else if (ans != null)
				s.SendModule(module, ans);
		}
	}
}
