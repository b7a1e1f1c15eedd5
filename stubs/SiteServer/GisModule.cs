// The GIS module (MODULE_GIS) of the stand-in site server (see SiteServer.cs), standing in for the site's map
// service: map collaboration teams are map nets (NT_MAP) that the teams editor's requests create, change and
// delete, announced to every logged-on client as net updates; the shapes drawn on a team's map go to the
// other logged-on members of its net and are kept, so a map opened later gets them all (RequestAllObjects).
using System.Collections.Generic;
using System.Linq;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.gps;
using bradavan.rios.sw;

namespace RIOS.SiteServer
{
	public class GisModule
	{
		private readonly SiteServer server;
		private readonly Dictionary<uint, List<MapObject>> objects = new Dictionary<uint, List<MapObject>>();

		public GisModule(SiteServer server)
		{
			this.server = server;
		}

		private static byte[] ID(MapObject o)
		{
			return o.map_pin?.obj_id ?? o.map_path?.obj_id ?? o.map_circle?.obj_id ?? new byte[0];
		}

		/// <summary>The map net of the message or team, or null when there is none.</summary>
		private Net MapNet(uint id)
		{
			Net net;
			return server.Nets.TryGetValue(id, out net) && net.net_type == NetType.MapCollab ? net : null;
		}

		internal void Handle(SiteSession s, MapMessage msg, byte[] payload)
		{
			Net net;
			lock (server.Nets)
			{
				switch (msg.op_type)
				{
					case MapOperationType.Add:
					case MapOperationType.Update:
					case MapOperationType.Remove:
						net = MapNet(msg.map_net_id);
						bool remove = msg.op_type == MapOperationType.Remove;
						if (net == null || (remove ? msg.obj_id == null : msg.map_object == null))
							return;
						if (!objects.ContainsKey(net.net_id))
							objects[net.net_id] = new List<MapObject>();
						byte[] id = remove ? msg.obj_id : ID(msg.map_object);
						objects[net.net_id].RemoveAll(o => ID(o).SequenceEqual(id));
						if (!remove)
							objects[net.net_id].Add(msg.map_object);
						foreach (SiteSession to in server.Sessions.Where(x => x.LoggedOn && x != s && x.AssetID != 0 && net.net_members.Any(m => m.CPPID == x.AssetID)))
							to.SendModule(RIOSConst.MODULE_GIS, payload);
						return;
					case MapOperationType.RequestAllObjects:
						var all = new MapMessage { op_type = MapOperationType.RequestAllObjects, map_net_id = msg.map_net_id };
						List<MapObject> kept;
						if (objects.TryGetValue(msg.map_net_id, out kept))
							all.map_objects.AddRange(kept);
						s.SendModule(RIOSConst.MODULE_GIS, all);
						return;
					case MapOperationType.CreateCollabTeamRequest:
						if (msg.collab_team == null)
							return;
						net = new Net { net_id = server.NewNetID(), net_type = NetType.MapCollab };
						server.Nets[net.net_id] = net;
						break;
					case MapOperationType.ModifyCollabTeamRequest:
					case MapOperationType.Redraw:
					case MapOperationType.DeleteCollabTeamRequest:
						if (msg.collab_team == null || msg.collab_team.team_id == null || (net = MapNet(msg.collab_team.team_id.id)) == null)
							return;
						break;
					default:
						return;
				}
				if (msg.op_type == MapOperationType.DeleteCollabTeamRequest)
				{
					server.Nets.Remove(net.net_id);
					objects.Remove(net.net_id);
					net.net_enabled = false;
				}
				else
				{
					net.name = msg.collab_team.name;
					net.net_members.Clear();
					net.net_members.AddRange(msg.collab_team.members.Select(m => m.asset_id).Distinct().Select(a => new NetMember { net_member_type = NetMemberType.NMT_PORT, CPPID = a }));
				}
			}
			server.Publish(net, msg.op_type == MapOperationType.DeleteCollabTeamRequest ? NET_ACTION.NET_ACTION_DELNET : NET_ACTION.NET_ACTION_ADDNET);
		}
	}
}
