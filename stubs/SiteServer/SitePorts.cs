// The ports of the stand-in site server (see SiteServer.cs) and the server panels that show them: a client that
// logs on to an asset gets one of the site's ports (the one its user was assigned, else the first free one); the
// PCTRL module answers GET_ALL_PORTS with each port, who holds it and the nets it is in; the RPI module answers
// RPICMD_GET_CONNECTION_LIST with the other sites this one is linked with, as its configuration and its clients
// (CommsAppAssetList) name them.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using bradavan.rios.config;
using bradavan.rios.pctrl;
using bradavan.rios.rpi;
using bradavan.rios.sw;
using bradavan.rios.udb;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace RIOS.SiteServer
{
	public class SitePorts
	{
		public const int DefaultCount = 16;

		private readonly SiteServer server;
		private readonly ConditionalWeakTable<SiteSession, List<uint>> linkedSites = new ConditionalWeakTable<SiteSession, List<uint>>();
		private readonly object taking = new object();

		/// <summary>How many ports the site has, numbered 1..Count; a port's asset ID is site ID &lt;&lt; 16 | index.</summary>
		public int Count { get; private set; }

		public SitePorts(SiteServer server, int count)
		{
			this.server = server;
			Count = count;
		}

		private uint Asset(int index)
		{
			return (uint)server.SiteID << 16 | (uint)index;
		}

		/// <summary>
		/// The port for a client logging on to an asset: its user's logon asset (PDA for a RIOS Lite, PC otherwise) if that
		/// port is free, else the first port no one holds or was assigned; 0 when every port is taken.
		/// </summary>
		public uint Take(SiteSession s, string user, int applicationType)
		{
			lock (taking)
			{
				var held = new HashSet<uint>(server.Sessions.Where(x => x != s).Select(x => x.AssetID));
				RIOSUserRecord me = server.Users.Users.FirstOrDefault(u => string.Equals(u.LogonName, user, System.StringComparison.OrdinalIgnoreCase));
				uint mine = me == null ? 0 : applicationType == (int)BSCI_Application_Type.BSCIAT_RIOS_LITE ? me.PDA_AssetID : me.PC_AssetID;
				if (mine >> 16 == server.SiteID && (mine & 0xFFFF) >= 1 && (mine & 0xFFFF) <= Count && !held.Contains(mine))
					return s.AssetID = mine;
				var assigned = new HashSet<uint>(server.Users.Users.Where(u => u != me).SelectMany(u => new[] { u.PC_AssetID, u.PDA_AssetID }));
				for (int i = 1; i <= Count; i++)
					if (!held.Contains(Asset(i)) && !assigned.Contains(Asset(i)))
						return s.AssetID = Asset(i);
				return s.AssetID = 0;
			}
		}

		/// <summary>A port to assign to a user as logon asset: the one they hold now, else the first no one holds; none assigned to a user; 0 if none is left.</summary>
		public uint ForUser(string logonName, ICollection<uint> assigned)
		{
			SiteSession[] on = server.Sessions.Where(x => x.AssetID != 0 && !assigned.Contains(x.AssetID)).ToArray();
			SiteSession mine = on.FirstOrDefault(x => string.Equals(x.UserName, logonName, System.StringComparison.OrdinalIgnoreCase));
			if (mine != null)
				return mine.AssetID;
			for (int i = 1; i <= Count; i++)
				if (!assigned.Contains(Asset(i)) && !on.Any(x => x.AssetID == Asset(i)))
					return Asset(i);
			return 0;
		}

		/// <summary>GET_ALL_PORTS: every port, in use or not, with its holder's name and, when asked (RP_DestList), the members of its nets.</summary>
		public PCTRLMessage Handle(PCTRLMessage msg, Dictionary<uint, Net> nets)
		{
			if (msg.CommandCode != PCtrlCommandCode.GET_ALL_PORTS)
				return null;
			bool dests = (msg.port_masks & 1u << (int)PortDataSets.RP_DestList) != 0;
			var ans = new PCTRLMessage { CommandCode = msg.CommandCode, port_masks = msg.port_masks, SitePorts = new RIOSSitePorts { siteid = server.SiteID } };
			SiteSession[] sessions = server.Sessions.Where(x => x.LoggedOn).ToArray();
			RIOSUserRecord[] users = server.Users.Users;
			Net[] all;
			lock (nets)
				all = nets.Values.ToArray();
			for (int i = 1; i <= Count; i++)
			{
				uint id = Asset(i);
				SiteSession on = sessions.FirstOrDefault(x => x.AssetID == id);
				RIOSUserRecord owner = users.FirstOrDefault(u => u.PC_AssetID == id || u.PDA_AssetID == id);
				var port = new RIOSLitePort { AssetID = id, CI_ASSET_IN_USE = on != null ? 1u : 0u, CI_SCREEN_PORT_NAME = on != null ? on.UserName : owner != null ? owner.LogonName : "" };
				if (dests)
					foreach (Net net in all.Where(n => n.net_members.Any(m => (m.siteID << 16 | m.portIndex) == id)))
						foreach (NetMember m in net.net_members.Where(m => (m.siteID << 16 | m.portIndex) != id))
							port.DestPorts.Add(new RIOSPortDest { NetID = net.net_id, NetType = (uint)net.net_type, MemberID = m.siteID << 16 | m.portIndex });
				ans.SitePorts.ports.Add(port);
			}
			return ans;
		}

		/// <summary>
		/// CommsAppAssetList: the sites a client is logged on to besides this one. RPICMD_GET_CONNECTION_LIST: one link for
		/// each other site of the configuration's site list or of a client's list, with the nets it shares and the clients
		/// here that use it. The stand-in opens no link itself, so the link states stay 0.
		/// </summary>
		public RPI_Command Handle(SiteSession s, RPI_Command cmd, Dictionary<uint, Net> nets, RIOSSiteList siteList)
		{
			if (cmd.CmdCode == RPI_CommandCode.CommsAppAssetList)
			{
				linkedSites.Remove(s);
				linkedSites.Add(s, cmd.Sites.ToList());
				return null;
			}
			if (cmd.CmdCode != RPI_CommandCode.RPICMD_GET_CONNECTION_LIST)
				return null;
			var clients = new Dictionary<uint, int>();
			foreach (SiteSession x in server.Sessions.Where(x => x.LoggedOn))
			{
				List<uint> sites;
				if (linkedSites.TryGetValue(x, out sites))
					foreach (uint id in sites.Distinct())
						clients[id] = clients.TryGetValue(id, out int n) ? n + 1 : 1;
			}
			List<RIOSLiteSite> known = siteList != null ? siteList.siteList : new List<RIOSLiteSite>();
			var ans = new RPI_Command { CmdCode = cmd.CmdCode, Sender_ID = cmd.Sender_ID };
			foreach (uint id in known.Select(k => k.siteID).Concat(clients.Keys).Where(id => id != server.SiteID).Distinct())
			{
				RIOSLiteSite site = known.FirstOrDefault(k => k.siteID == id);
				int shared;
				lock (nets)
					shared = nets.Values.Count(n => n.net_members.Any(m => m.siteID == id));
				ans.Connections.Add(new RPI_Connection
				{
					remote_site_id = id,
					remote_site_name = site != null ? site.siteName : "",
					out_conn_remote_ip = site != null ? site.siteIP : "",
					shared_nets = (uint)shared,
					local_clients = clients.TryGetValue(id, out int c) ? (uint)c : 0
				});
			}
			return ans;
		}
	}
}
