using System.Collections.Generic;
using System.IO;
using System.Linq;
using bradavan.rios.gps;
using bradavan.rios.sw;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Nets;
using PELDATRA.MapCollab;
using ProtoBuf;
using Xunit;

namespace RIOS.Tests
{
    public class MapCollabTests
    {
        [Fact]
        public void TeamNetsBecomeTeamsAndADeletedTeamGoesOutAsAMapMessage()
        {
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
    }
}
