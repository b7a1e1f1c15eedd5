using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using bradavan.rios.gps;
using bradavan.rios.sw;
using BradaVan.RIOS.CHW.GpsView;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.ZenleMex;
using PELDATRA.MapCollab;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    [Collection("Site")]
    public class MapCollabTests
    {
        [Fact]
        public void TeamNetsBecomeTeamsAndADeletedTeamGoesOutAsAMapMessage()
        {
            SiteRig.ForgetNets();
            if (MapCollabTeams.AllTeams == null)
                MapCollabTeams.Init();
            var net = new Net { net_id = 0x00070100, name = "Team A", net_type = NetType.COLLAB_TEAM };
            net.net_members.Add(new NetMember { CPPID = 0x00070003 });
            AllNets.ApplyNetUpdate(net);
            AllNets.ApplyNetUpdate(new Net { net_id = 0x00070101, name = "Talkgroup", net_type = NetType.Instant_Conference });

            var team = MapCollabTeams.AllTeams.Single();
            Assert.Equal("Team A", team.name);
            Assert.Equal(0x00070003u, team.members.Single().asset_id);

            net.name = "Team B";
            AllNets.ApplyNetUpdate(net);
            Assert.Equal("Team B", MapCollabTeams.GetTeamByNetID(0x00070100).name);

            var sent = new List<byte[]>();
            MsgService.DOnSendModuleMessage handler = (msg, site, module) => sent.Add(msg);
            MsgService.OnSendModuleMessage += handler;
            var editor = new MapCollabTeamsEditorVM(new AllAssets());
            editor.SelectedItems.Add(team);
            editor.DeleteTeamCommand.Execute(null);
            MsgService.OnSendModuleMessage -= handler;
            var request = Serializer.Deserialize<MapMessage>(new MemoryStream(sent.Single()));
            Assert.Equal(MapOperationType.DeleteCollabTeamRequest, request.op_type);
            Assert.Equal(0x00070100u, request.collab_team.team_id.id);

            AllNets.EraseNet(net);
            Assert.Empty(MapCollabTeams.AllTeams);
        }

        // A client logged on to the site: the GIS module messages it gets are kept (App hands them to handleGISMessage,
        // which passes a team map's to its GPSViewer); with nets, its net updates go to AllNets as App's BSCI_NET_UPDATE case does.
        static RIOSSiteClient Member(SiteRig rig, string user, string password, List<MapMessage> got, bool nets = false)
        {
            return rig.LogOn(user, password, (module, data) =>
            {
                if (module == RIOSConst.MODULE_GIS)
                    got.Add(Serializer.Deserialize<MapMessage>(new MemoryStream(data)));
            }, BSCI_Application_Type.BSCIA_CLIENT, (code, buffer) =>
            {
                if (nets)
                    SiteRig.NetUpdate(code, buffer);
            });
        }

        // What GisMessageService sends goes over the link of the client acting, as App hands MsgService's module messages to its site.
        static Net Team(SiteRig rig, string name, params uint[] members)
        {
            var team = new CollabTeam { name = name };
            team.members.AddRange(members.Select(m => new CollabTeamMember { asset_id = m }));
            GisMessageService.SendMapMessage(new MapMessage { op_type = MapOperationType.CreateCollabTeamRequest, collab_team = team });
            Net net = null;
            Assert.True(rig.Ui.Pump(() => (net = AllNets.GetNetsByType(NetType.MapCollab).FirstOrDefault(n => n.name == name)) != null), "no team net");
            return net;
        }

        [Fact]
        public void TeamAddedOnOneClientIsAMapNetForAllAndJoiningAndDeletingGoThroughTheSite()
        {
            using (var rig = new SiteRig())
            {
                var none = new List<MapMessage>();
                RIOSSiteClient active = Member(rig, "alice", "secret", none);
                uint alice = active.MyAssetID;
                RIOSSiteClient bob = Member(rig, "bob", "pw", none, true);
                MsgService.DOnSendModuleMessage send = (msg, site, module) => active.SendModuleMessage(msg, module);
                MsgService.OnSendModuleMessage += send;
                try
                {
                    // As the editor's Add Team sends it: the new team with its creator.
                    string name = "Team " + Guid.NewGuid().ToString("N").Substring(0, 8);
                    Net net = Team(rig, name, alice);
                    Assert.Equal(alice, net.net_members.Single().CPPID);

                    // Bob opens its map and agrees to join, as ShowMap then asks (a copy of the team, as MapCollabTeams holds it).
                    active = bob;
                    var team = new CollabTeam { name = net.name, team_id = new CollabTeamID { id = net.net_id } };
                    team.members.AddRange(net.net_members.Select(m => new CollabTeamMember { asset_id = m.CPPID }));
                    team.members.Add(new CollabTeamMember { asset_id = bob.MyAssetID });
                    GisMessageService.SendMapMessage(new MapMessage { op_type = MapOperationType.ModifyCollabTeamRequest, collab_team = team });
                    Assert.True(rig.Ui.Pump(() => AllNets.TryGetNet(net.net_id, out net) && net.net_members.Count == 2));
                    Assert.Equal(new[] { alice, bob.MyAssetID }, net.net_members.Select(m => m.CPPID));

                    var editor = new MapCollabTeamsEditorVM(new AllAssets());
                    editor.SelectedItems.Add(team);
                    editor.DeleteTeamCommand.Execute(null);
                    Assert.True(rig.Ui.Pump(() => !AllNets.TryGetNet(team.team_id.id, out net) || !net.net_enabled));
                }
                finally
                {
                    MsgService.OnSendModuleMessage -= send;
                }
            }
        }

        [Fact]
        public void ShapeDrawnOnATeamMapReachesTheOtherMemberAndAMapOpenedLater()
        {
            using (var rig = new SiteRig())
            {
                List<MapMessage> toAlice = new List<MapMessage>(), toBob = new List<MapMessage>(), toCarol = new List<MapMessage>();
                RIOSSiteClient active = Member(rig, "alice", "secret", toAlice);
                uint alice = active.MyAssetID;
                RIOSSiteClient bob = Member(rig, "bob", "pw", toBob, true);
                Member(rig, "carol", "pw3", toCarol);
                MsgService.DOnSendModuleMessage send = (msg, site, module) => active.SendModuleMessage(msg, module);
                MsgService.OnSendModuleMessage += send;
                try
                {
                    Net net = Team(rig, "Team " + Guid.NewGuid().ToString("N").Substring(0, 8), alice, bob.MyAssetID);

                    // Drawn on Alice's map, as GPSViewer's DrawTool_SyDrawItemEvent sends it; then moved.
                    var circle = new SyCircleOptions { ID = Guid.NewGuid(), Lat = 51.5, Lng = -0.12, Radius = 1.5, LineForeColor = Color.Blue, Name = "Zone", Text = "keep out" };
                    GisMessageService.SendMapMessage(new MapMessage { map_net_id = net.net_id, op_type = MapOperationType.Add, map_object = GpsMapObjConverter.GetMapCircle(circle, new AssetID(alice)) });
                    circle.Lat = 51.6;
                    GisMessageService.SendMapMessage(new MapMessage { map_net_id = net.net_id, op_type = MapOperationType.Update, map_object = GpsMapObjConverter.GetMapCircle(circle, new AssetID(alice)) });
                    Assert.True(rig.Ui.Pump(() => toBob.Count == 2), "not shared");

                    // As App.handleGISMessage and GPSViewer.ProcessMapMessage read it: a team map's shape, drawn where it now is.
                    Assert.True(AllNets.TryGetNet(toBob[1].map_net_id, out Net map) && map.net_type == NetType.Team_Map_Team_Services);
                    Assert.Equal(MapOperationType.Update, toBob[1].op_type);
                    SyCircleOptions drawn = GpsMapObjConverter.GetCircleOptions(toBob[1].map_object, new AllAssets());
                    Assert.Equal(circle.ID, drawn.ID);
                    Assert.Equal(51.6, drawn.Lat);

                    // Bob's map opened later asks for every shape: the one circle, where it now is. Carol, no member, got none.
                    active = bob;
                    GisMessageService.SendMapMessage(new MapMessage { map_net_id = net.net_id, op_type = MapOperationType.RequestAllObjects });
                    Assert.True(rig.Ui.Pump(() => toBob.Count == 3));
                    Assert.Equal(51.6, GpsMapObjConverter.GetCircleOptions(toBob[2].map_objects.Single(), new AllAssets()).Lat);
                    Assert.Empty(toCarol);
                    Assert.Empty(toAlice);
                }
                finally
                {
                    MsgService.OnSendModuleMessage -= send;
                }
            }
        }
    }
}
