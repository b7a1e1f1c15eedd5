// The switch module (MODULE_SW) of the stand-in site server (see SiteServer.cs), standing in for the site's
// net switch: the SwMessage requests of AllChannels and the channel editor (add and delete a net, add and
// remove members, enable, disable, rename, access settings) change the site's nets, and every logged-on
// client hears of the result as a net update.
using System.Linq;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.sw;

namespace RIOS.SiteServer
{
	public class SwitchModule
	{
		private readonly SiteServer server;

		public SwitchModule(SiteServer server)
		{
			this.server = server;
		}

		/// <summary>Applies the request to the net it names (a new net gets the site's next id); an unknown net is left alone.</summary>
		internal void Handle(SwMessage msg)
		{
			Net req = msg.net, net;
			if (req == null)
				return;
			NET_ACTION action = NET_ACTION.NET_ACTION_ADDNET;
			lock (server.Nets)
			{
				if (msg.op_type == SwOperationType.OP_ADDNET)
				{
					net = req;
					net.net_id = server.NewNetID();
					server.Nets[net.net_id] = net;
				}
				else if (!server.Nets.TryGetValue(req.net_id, out net))
					return;
				switch (msg.op_type)
				{
					case SwOperationType.OP_ADDNET:
						break;
					case SwOperationType.OP_DELNET:
						server.Nets.Remove(net.net_id);
						net.net_enabled = false;
						action = NET_ACTION.NET_ACTION_DELNET;
						break;
					case SwOperationType.OP_ADDMB:
						net.net_members.AddRange(req.net_members.Where(m => !net.net_members.Any(x => x.CPPID == m.CPPID)));
						action = NET_ACTION.NET_ACTION_ADDMB;
						break;
					case SwOperationType.OP_DELMB:
						net.net_members.RemoveAll(x => req.net_members.Any(m => m.CPPID == x.CPPID));
						action = NET_ACTION.NET_ACTION_DELMB;
						break;
					case SwOperationType.OP_ENABLE:
					case SwOperationType.OP_DISABLE:
						net.net_enabled = msg.op_type == SwOperationType.OP_ENABLE;
						break;
					case SwOperationType.OP_RENAME:
						net.name = req.name;
						action = NET_ACTION.NET_ACTION_CHANGE_NAME;
						break;
					case SwOperationType.OP_SETACL:
						net.access_mode = req.access_mode;
						net.authorized_sites.Clear();
						net.authorized_sites.AddRange(req.authorized_sites);
						break;
					default:
						return;
				}
			}
			server.Publish(net, action);
		}
	}
}
