// The configuration module (MODULE_CONFIG) of the stand-in site server (see SiteServer.cs). It keeps the site
// configuration as a client last set it (CMD_SET_ALL_CONFIG), always with its Guid and the site's CA certificate if it has one, answers the get requests from
// it and pushes it to its clients as CFG_UPDATE_DEVICE: to each client as it logs on and to every logged-on client
// when a new one is set. The server settings sent with it are those a client set, else the site's own (its ID, its
// name and the site list from the configuration, the users made global). It also holds the connection panel: the
// list of the links it holds (CMD_CONNECTION_LIST) and dropping one of them or all others.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.config;
using bradavan.rios.udb;

namespace RIOS.SiteServer
{
	public class SiteConfiguration
	{
		private readonly SiteServer server;
		private readonly object gate = new object();
		private readonly ConditionalWeakTable<SiteSession, BSCIConnection> connections = new ConditionalWeakTable<SiteSession, BSCIConnection>();
		private ConfigCommand config;
		private int lastConnection;

		public SiteConfiguration(SiteServer server)
		{
			this.server = server;
		}

		/// <summary>The site list of the configuration set, or null.</summary>
		public RIOSSiteList SiteList
		{
			get { lock (gate) return config != null && config.Config != null ? config.Config.Global_SiteList : null; }
		}

		/// <summary>A client logged on: its link joins the connection list and it is sent the configuration, if one is set.</summary>
		public void Joined(SiteSession s, TBSCI_LogonReq req)
		{
			RIOSUserRecord user = server.Users.Users.FirstOrDefault(u => string.Equals(u.LogonName, s.UserName, StringComparison.OrdinalIgnoreCase));
			var c = new BSCIConnection
			{
				CID = (uint)Interlocked.Increment(ref lastConnection),
				IP = s.RemoteEndPoint.Address.ToString(),
				ClientPort = (uint)s.RemoteEndPoint.Port,
				ApplicationType = (uint)req.ApplicationType,
				ClientName = SiteServer.Text(req.ClientName),
				AudioCompression = (uint)req.AudioCompression,
				UserName = s.UserName,
				UserRecordID = user != null ? user.UserID : 0,
				UserGroupID = user != null ? user.AccessGroupId : 0,
				GUID = req.GUID,
				SessionFlags = req.SessionFlags
			};
			ConfigCommand push;
			// Under the gate with a new configuration's push, so a client logging on gets it once, from one or the other.
			lock (gate)
			{
				connections.Remove(s);
				connections.Add(s, c);
				push = Push(false);
			}
			if (push != null)
				s.SendModule(RIOSConst.MODULE_CONFIG, push);
		}

		public ConfigCommand Handle(SiteSession s, ConfigCommand cmd)
		{
			switch (cmd.CmdCode)
			{
				case ConfigOperation.CMD_SET_ALL_CONFIG:
					ConfigCommand push;
					SiteSession[] joined;
					lock (gate)
					{
						if (cmd.Config != null && (cmd.Config.Guid == null || cmd.Config.Guid.Length != 16))
							cmd.Config.Guid = Guid.NewGuid().ToByteArray();
						if (cmd.Config != null && server.CACertificate != null)
						{
							cmd.Config.CAcert = server.CACertificate.RawData;
							cmd.Config.CAcert_Name = server.CACertificate.Subject;
						}
						config = cmd;
						push = Push(true);
						joined = server.Sessions.Where(x => x.LoggedOn && connections.TryGetValue(x, out _)).ToArray();
					}
					if (push != null)
						foreach (SiteSession x in joined)
							x.SendModule(RIOSConst.MODULE_CONFIG, push);
					return null;
				case ConfigOperation.CMD_GET_ALL_CONFIG:
				case ConfigOperation.CMD_CONFIG_REQ:
					lock (gate)
					{
						if (config == null || config.Config == null)
							return new ConfigCommand { CmdCode = ConfigOperation.CMD_CONFIG_ERROR, site_id = server.SiteID, error_code = 1, error_message = "No configuration set" };
						return new ConfigCommand { CmdCode = cmd.CmdCode, site_id = server.SiteID, Guid = config.Config.Guid, Config = cmd.CmdCode == ConfigOperation.CMD_GET_ALL_CONFIG ? config.Config : null, ServerSettings = Settings() };
					}
				case ConfigOperation.CMD_CONNECTION_LIST:
					return List(server.Sessions.Where(x => x.LoggedOn), ConnectionEventCode.CONNECTION_EVENT_ADD);
				case ConfigOperation.CMD_DROP_CONNECTION:
				case ConfigOperation.CMD_DROP_ALL_CONNECTIONS:
					var cids = new HashSet<uint>(cmd.ClientConnections.Select(c => c.CID));
					BSCIConnection known;
					SiteSession[] drop = server.Sessions.Where(x => x.LoggedOn && connections.TryGetValue(x, out known)
						&& (cmd.CmdCode == ConfigOperation.CMD_DROP_ALL_CONNECTIONS ? x != s : cids.Contains(known.CID))).ToArray();
					ConfigCommand dropped = List(drop, ConnectionEventCode.CONNECTION_EVENT_DROP);
					foreach (SiteSession x in drop)
						x.Close();
					return dropped;
			}
			return null;
		}

		/// <summary>CMD_CONNECTION_LIST with one event of the given kind for each of these links.</summary>
		private ConfigCommand List(IEnumerable<SiteSession> sessions, ConnectionEventCode code)
		{
			var ans = new ConfigCommand { CmdCode = ConfigOperation.CMD_CONNECTION_LIST, site_id = server.SiteID };
			foreach (SiteSession x in sessions)
			{
				BSCIConnection c;
				if (!connections.TryGetValue(x, out c))
					continue;
				if (code == ConnectionEventCode.CONNECTION_EVENT_ADD)
					ans.ClientConnections.Add(c);
				else
					ans.ClientConnections.Add(new BSCIConnection { CID = c.CID, IP = c.IP, ClientPort = c.ClientPort, UserName = c.UserName, Closed = true, EventCode = code });
			}
			return ans;
		}

		/// <summary>CFG_UPDATE_DEVICE with the configuration set, or null when none is.</summary>
		private ConfigCommand Push(bool restart)
		{
			lock (gate)
			{
				if (config == null || config.Config == null)
					return null;
				return new ConfigCommand { CmdCode = ConfigOperation.CFG_UPDATE_DEVICE, site_id = server.SiteID, Guid = config.Config.Guid, Config = config.Config, ServerSettings = Settings(), Restart_Required = restart };
			}
		}

		private RIOSServerConfig Settings()
		{
			if (config.ServerSettings != null)
				return config.ServerSettings;
			RIOSSiteList list = config.Config.Global_SiteList;
			RIOSLiteSite me = list != null ? list.siteList.FirstOrDefault(x => x.siteID == server.SiteID) : null;
			var own = new RIOSServerConfig { SiteID = server.SiteID, SiteName = me != null ? me.siteName : "", SiteList = list };
			own.Global_Users.AddRange(server.Users.Users.Where(u => u.IsGlobal));
			return own;
		}
	}
}
