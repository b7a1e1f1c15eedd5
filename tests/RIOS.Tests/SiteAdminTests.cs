using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BradaVan.Global.Tools;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.BSCI;
using bradavan.rios.config;
using bradavan.rios.pctrl;
using bradavan.rios.rpi;
using bradavan.rios.udb;
using PELDATRA.Admin;
using ProtoBuf;
using Xunit;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace RIOS.Tests
{
    /// <summary>The site's side of configuration, user admin, server panels and client update, through the client's site link.</summary>
    [Collection("Site")]
    public class SiteAdminTests
    {
        /// <summary>Module messages of one module as the client decodes them.</summary>
        static Action<uint, byte[]> Collect<T>(List<T> into, uint module)
        {
            return (m, b) => { if (m == module) into.Add(Serializer.Deserialize<T>(new MemoryStream(b))); };
        }

        /// <summary>
        /// What ClientModules.OnCONFIGMessage takes the client's global configuration from: CFG_UPDATE_DEVICE, sent to the
        /// logged-on clients when an admin writes one (SiteConfigEntry.WriteConfig of a configuration made new, so
        /// without a Guid) and to a client that logs on later. A start as README says asks for no update and gets the
        /// current configuration exchange (SiteConfigEntry picks it from version 44 on).
        /// </summary>
        [Fact]
        public void WrittenConfigurationIsPushedToLoggedOnClientsAndLaterOnes()
        {
            using (var rig = new SiteRig())
            {
                int updateRequests = 0;
                rig.Server.MessageReceived += (s, code) => { if (code == BSCI_MESSAGE_CODES.BSCI_UPDATE_REQ) updateRequests++; };
                var toBob = new List<ConfigCommand>();
                var alice = rig.LogOn("alice", "secret", (m, b) => { });
                var bob = rig.LogOn("bob", "pw", Collect(toBob, RIOSConst.MODULE_CONFIG));
                var all = new RIOSGlobalConfig { System_Name = "Region", Global_SiteList = new RIOSSiteList { NumSites = 2 } };
                all.Global_SiteList.siteList.Add(new RIOSLiteSite { siteID = 1, siteName = "North", siteIP = "127.0.0.1" });
                all.Global_SiteList.siteList.Add(new RIOSLiteSite { siteID = 2, siteName = "South", siteIP = "127.0.0.2" });

                alice.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_SET_ALL_CONFIG, Config = all, Guid = all.Guid, site_id = 1 });

                Assert.True(rig.Ui.Pump(() => toBob.Count == 1), "no configuration pushed");
                var pushed = toBob[0];
                Assert.Equal(ConfigOperation.CFG_UPDATE_DEVICE, pushed.CmdCode);
                Assert.Equal(new[] { "North", "South" }, pushed.Config.Global_SiteList.siteList.Select(s => s.siteName));
                Assert.NotEqual(Guid.Empty, new Guid(pushed.Config.Guid));
                Assert.Equal("North", pushed.ServerSettings.SiteName);
                var toCarol = new List<ConfigCommand>();
                rig.LogOn("carol", "pw3", Collect(toCarol, RIOSConst.MODULE_CONFIG));
                Assert.True(rig.Ui.Pump(() => toCarol.Count == 1), "no configuration at logon");
                Assert.Equal(pushed.Config.Guid, toCarol[0].Config.Guid);
                Assert.True(bob.VersionNumber >= 44);
                Assert.Equal(0, updateRequests);
            }
        }

        /// <summary>
        /// User admin as RIOSUsersModel does it: a new group for the logon site's ports (NewGroup, FinishEditGroup), the
        /// groups listed with one right per port as RIOSUserGroup.InitFromPB reads them, a user added in it and given a
        /// PC logon asset (AssignPCLogonAsset), made global with its group (SetUserGroupGlobal), then logged on to that port.
        /// </summary>
        [Fact]
        public void UserAddedInAGroupWithPortsLogsOnToTheAssetAssignedToIt()
        {
            using (var rig = new SiteRig())
            {
                var udb = new List<UDBOperation>();
                var alice = rig.LogOn("alice", "secret", Collect(udb, RIOSConst.MODULE_UDB));
                Assert.True(alice.NumPorts > 1);
                var group = new AccessRightsGroup { GroupName = "Dispatch", NumPorts = (uint)alice.NumPorts };
                for (uint i = 1; i <= group.NumPorts; i++)
                    group.PortsAccessRights.Add(new PortPermissions { PortIndex = i, CanTransmistOnPort = i == 1 });
                alice.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.ADD_GROUP, Groups = { group } });
                alice.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.LIST_GROUPS });
                Assert.True(rig.Ui.Pump(() => udb.Count == 2));
                Assert.Equal(2, udb[1].Groups.Count);
                foreach (var g in udb[1].Groups)
                    Assert.Equal(alice.NumPorts, new PortRightsData(PortRightBits.CanTransmit, g.PortsAccessRights).IsAllowed.Count);
                uint gid = udb[0].Groups[0].GroupId;

                var dave = new RIOSUserRecord { LogonName = "dave", DisplayName = "Dave", LogonPass = "pw4", UserStatus = UserStatusType.ENABLED, AccessGroupId = gid };
                alice.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.ADD_USER, Users = { dave } });
                Assert.True(rig.Ui.Pump(() => udb.Count == 3));
                uint uid = udb[2].Users[0].UserID;
                alice.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.ASSIGN_PC_LOGON_ASSET, user_id = uid, LogonName = "dave" });
                alice.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.GROUP_SET_GLOBAL, group_id = gid, Global_State = 1 });
                Assert.True(rig.Ui.Pump(() => udb.Count == 5));
                Assert.All(udb.Skip(3), u => Assert.Equal(UDBCommandCode.UPDATE_USER, u.UDBCommand));
                uint asset = udb[3].Users[0].PC_AssetID;
                Assert.NotEqual(0u, asset & 0xFFFF);
                Assert.NotEqual(alice.MyAssetID, asset);
                Assert.True(udb[4].Users[0].IsGlobal);

                Assert.Equal(asset, rig.LogOn("dave", "pw4", (m, b) => { }).MyAssetID);
            }
        }

        /// <summary>
        /// The connection panel of the site editor: the list (ReloadBSCIConnectionList) shows the logged-on clients, and
        /// dropping the selected one (DisconnectSingleClient) ends its link and comes back as a drop event.
        /// </summary>
        [Fact]
        public void ConnectionListShowsTheLoggedOnClientsAndDropsTheSelectedOne()
        {
            using (var rig = new SiteRig())
            {
                var cfg = new List<ConfigCommand>();
                var alice = rig.LogOn("alice", "secret", Collect(cfg, RIOSConst.MODULE_CONFIG));
                rig.LogOn("bob", "pw", (m, b) => { });
                var bobLink = rig.Server.Sessions.Single(s => s.UserName == "bob");

                alice.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_CONNECTION_LIST, site_id = 1 });
                Assert.True(rig.Ui.Pump(() => cfg.Count == 1));
                Assert.Equal(new[] { "alice", "bob" }, cfg[0].ClientConnections.Select(c => c.UserName).OrderBy(n => n));
                var items = cfg[0].ClientConnections.Select(c => new SiteConfigBSCIConnectionItem(c)).ToList();
                Assert.All(items, i => Assert.Equal("127.0.0.1", i.IP));
                var bob = items.Single(i => i.GetConnection().UserName == "bob");

                alice.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_DROP_CONNECTION, site_id = 1, ClientConnections = { bob.GetConnection() } });
                Assert.True(rig.Ui.Pump(() => cfg.Count == 2));
                var drop = Assert.Single(cfg[1].ClientConnections);
                Assert.Equal(ConnectionEventCode.CONNECTION_EVENT_DROP, drop.EventCode);
                Assert.Equal(bob.CID, drop.CID);
                Assert.True(rig.Ui.Pump(() => !rig.Server.Sessions.Contains(bobLink)), "link not dropped");
                Assert.True(alice.LoggedIn);
            }
        }

        /// <summary>
        /// The port status panel (RequestAllPortStatus2) shows every port of the site, who holds it and the members of its
        /// nets; the RPI panel (ReloadRPIConnectionList) shows the other sites a client said it uses (SendActiveSiteList).
        /// </summary>
        [Fact]
        public void PortPanelShowsWhoHoldsEachPortWithItsNetsAndRpiPanelTheLinkedSites()
        {
            using (var rig = new SiteRig())
            {
                var pctrl = new List<PCTRLMessage>();
                var rpi = new List<RPI_Command>();
                var alice = rig.LogOn("alice", "secret", (m, b) => { Collect(pctrl, RIOSConst.MODULE_PCTRL)(m, b); Collect(rpi, RIOSConst.MODULE_RPI)(m, b); });
                var bob = rig.LogOn("bob", "pw", (m, b) => { });
                var members = new List<TNetMember> { new TNetMember { Type = (ushort)NETMEMBER_TYPE.NMT_PORT, Priority = 1, ID = alice.MyAssetID }, new TNetMember { Type = (ushort)NETMEMBER_TYPE.NMT_PORT, Priority = 1, ID = bob.MyAssetID } };
                alice.BSCIC.CreateNet(NET_TYPE.NT_DISPATCHGROUP, "Ops", members);

                alice.SendPCTRLCommand(new PCTRLMessage { CommandCode = PCtrlCommandCode.GET_ALL_PORTS, port_masks = 0x0003 });
                Assert.True(rig.Ui.Pump(() => pctrl.Count == 1));
                var ports = pctrl[0].SitePorts.ports.Select(p => new SiteConfigEntry.RIOSPortStatusItem(p)).ToList();
                Assert.Equal(alice.NumPorts, ports.Count);
                var mine = ports.Single(p => p.PortID == alice.MyAssetID);
                Assert.Equal("alice", mine.PortName);
                Assert.Equal("Active", mine.IsActive);
                Assert.Equal(bob.MyAssetID, Assert.Single(mine.PortObject.DestPorts).MemberID);
                Assert.Equal(alice.NumPorts - 2, ports.Count(p => p.IsActive == "InActive"));

                bool listed = false;
                rig.Server.MessageReceived += (s, code) => listed |= s.UserName == "bob" && code == BSCI_MESSAGE_CODES.BSCI_MODULE_MESSAGE;
                bob.SendRPICommand(new RPI_Command { CmdCode = RPI_CommandCode.CommsAppAssetList, Sender_ID = bob.MyAssetID, Sites = { 1, 2 } });
                Assert.True(rig.Ui.Pump(() => listed));
                alice.SendRPICommand(new RPI_Command { CmdCode = RPI_CommandCode.RPICMD_GET_CONNECTION_LIST, Sender_ID = alice.MyAssetID });
                Assert.True(rig.Ui.Pump(() => rpi.Count == 1));
                var link = new SiteConfigRPIConnectionItem(Assert.Single(rpi[0].Connections)).Connection;
                Assert.Equal(2u, link.remote_site_id);
                Assert.Equal(1u, link.local_clients);
            }
        }

        /// <summary>A site offering an update: the client asks for it, takes it block by block into UPDATE.EXE and asks App to relaunch (App.LaunchUpdater).</summary>
        [Fact]
        public void OfferedUpdateIsDownloadedWholeAndTheClientRelaunches()
        {
            using (var rig = new SiteRig())
            {
                var update = new byte[3 * 4096 + 100];
                new Random(7).NextBytes(update);
                rig.Server.Update.Offer(update);
                var sc = rig.LogOn("alice", "secret", (m, b) => { });
                bool relaunch = false;
                sc.BSCIC.OnRelaunchForUpdate += () => relaunch = true;

                Assert.True(rig.Ui.Pump(() => relaunch, 10000), "no relaunch");
                string path = BradaVanFolders.AppDataRiosClientFileName("UPDATE.EXE");
                Assert.Equal(update, File.ReadAllBytes(path));
                File.Delete(path);
            }
        }
    }
}
