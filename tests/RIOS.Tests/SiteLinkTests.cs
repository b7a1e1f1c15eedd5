using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BradaVan.Global.TCPIP;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Nets;
using bradavan.rios.config;
using bradavan.rios.sw;
using bradavan.rios.udb;
using PELDATRA.Channels;
using PELDATRA.Channels.Model;
using PELDATRA.MapCollab;
using ProtoBuf;
using Xunit;
using TNetMember = BradaVan.RIOS.CHWCommon.RSCP.TLegacyNetMember;

namespace RIOS.Tests
{
    /// <summary>The client's site link (RIOSSiteClient, BSCIClient over TCP_Client) against the stand-in site server.</summary>
    public class SiteLinkTests : IDisposable
    {
        /// <summary>
        /// The UI thread's message loop, as the program has it: the link's events (TCP_Client sends them to
        /// the context it was made on) and the keep-alive timer run on the test thread while it pumps.
        /// </summary>
        internal class UiLoop : SynchronizationContext
        {
            readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
            volatile bool closed;

            public override void Post(SendOrPostCallback d, object state)
            {
                work.Add(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (closed)
                    return;
                var done = new ManualResetEventSlim();
                work.Add(() => { try { d(state); } finally { done.Set(); } });
                while (!done.Wait(50) && !closed) { }
            }

            public bool Pump(Func<bool> until, int ms = 3000)
            {
                var end = DateTime.Now.AddMilliseconds(ms);
                while (!until())
                {
                    if (DateTime.Now > end)
                        return false;
                    Application.DoEvents();
                    Action a;
                    if (work.TryTake(out a, 5))
                        a();
                }
                return true;
            }

            public void Close()
            {
                closed = true;
            }
        }

        /// <summary>What 005 RIOSClient/App do with a site's events, as far as these jobs go.</summary>
        class Handlers : SiteClientEventInterface
        {
            public readonly List<ClientConnectionState> States = new List<ClientConnectionState>();
            public readonly List<string> Errors = new List<string>();
            public readonly List<UDBOperation> Udb = new List<UDBOperation>();
            public readonly List<ConfigCommand> Config = new List<ConfigCommand>();
            public readonly AllAssets Assets = new AllAssets();

            public void SiteClient_SiteConnectedEvent(RIOSSiteClient site, ClientConnectionState cstate) { States.Add(cstate); }
            public void SiteClient_OnMyAssetIDChanged(RIOSSiteClient sc, uint assetID) { Assets.SetMyAsset(new AssetID(assetID)); }
            public void SiteClient_OnSiteIDChanged(RIOSSiteClient sc, TBSCI_LogonAns ans) { }
            public void SiteClient_ShowLogonError(RIOSSiteClient sc, string s) { Errors.Add(s); }

            public void SiteClient_OnSiteModuleMessageReceived(RIOSSiteClient sc, TBSCI_ModuleMessage mm, byte[] buffer)
            {
                if (mm.DestinationModule == (uint)ENumBSCIModule.UDB)
                    Udb.Add(Serializer.Deserialize<UDBOperation>(new MemoryStream(buffer)));
                if (mm.DestinationModule == (uint)ENumBSCIModule.ConfigurationSA)
                    Config.Add(Serializer.Deserialize<ConfigCommand>(new MemoryStream(buffer)));
            }

            // As App.ConfModel_OnSiteMessageReceived does (App is not in the build yet).
            public void SiteClient_OnSiteMessageReceived(RIOSSiteClient sc, BSCI_MESSAGE_CODES mcode, byte[] buffer)
            {
                switch (mcode)
                {
                    case BSCI_MESSAGE_CODES.BSCI_LOGON_ANS:
                        sc.BSCIC.OnLogonComplete();
                        break;
                    case BSCI_MESSAGE_CODES.BSCI_ASSET_UPDATE:
                        for (int i = 8; i + 8 <= buffer.Length; )
                        {
                            int id = MarshalUtils.Int32FromBytes(buffer, i), len = MarshalUtils.Int32FromBytes(buffer, i + 4);
                            Assets.Update(new AssetID((uint)id), buffer, i + 8, len);
                            i += 8 + len;
                        }
                        break;
                    case BSCI_MESSAGE_CODES.BSCI_NET_UPDATE:
                        SiteRig.NetUpdate(mcode, buffer);
                        break;
                }
            }
        }

        readonly UiLoop ui = new UiLoop();
        SynchronizationContext before;
        readonly SiteServer.SiteServer server = new SiteServer.SiteServer(1, new[] { "alice:secret", "bob:pw" });
        readonly List<RIOSSiteClient> clients = new List<RIOSSiteClient>();
        readonly int port;

        public SiteLinkTests()
        {
            port = server.Start(0);
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(ui);
            foreach (var sc in clients)
                sc.Disconnect();
            server.Stop();
            ui.Close();
            SynchronizationContext.SetSynchronizationContext(before);
        }

        /// <summary>
        /// A logon-site client made and hooked as SiteClientBase.InitSiteClient/HookRIOSClientEvents do and
        /// connected as SiteClientBase.Connect does with what the logon dialog gave; a refused logon is
        /// reported as SiteClientEntry does. (SiteClientEntry itself does not load under Mono: SiteClientBase
        /// has WPF-typed fields.) Keep-alive every second.
        /// </summary>
        RIOSSiteClient LogOn(Handlers h, string user, string password, string vpnType = "")
        {
            // Set here, as xunit gives the test method its own context after the constructor.
            if (SynchronizationContext.Current != ui)
            {
                before = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(ui);
            }
            var site = new RIOSLiteSite { siteID = 1, siteName = "Stand-in", siteIP = "127.0.0.1", sitePort = (uint)port, VPNType = vpnType, isLogonSite = true };
            var sc = new RIOSSiteClient(site, SiteCertProvider.CertStorageMode.UseCryptoStore, BSCI_Application_Type.BSCIA_CLIENT);
            sc.BSCIC.SiteConnectedEvent += h.SiteClient_SiteConnectedEvent;
            sc.OnMyAssetIDChanged += h.SiteClient_OnMyAssetIDChanged;
            sc.OnShowLogonError += h.SiteClient_ShowLogonError;
            sc.BSCIC.OnBSCIMessageReceived += h.SiteClient_OnSiteMessageReceived;
            sc.BSCIC.OnModuleMessageReceived += h.SiteClient_OnSiteModuleMessageReceived;
            sc.BSCIC.OnLogonAnswer += (s, ans) => { if (ans.Result != 0) s.OnLogonFailed(s, ans); };
            sc.KeepAliveInterval = 1;
            clients.Add(sc);
            // RIOSSiteClient.Connect(user, password, owner) without its Windows-only owner-window step: Mono
            // cannot bind a Connect overload here, as one of them takes a WPF Window.
            sc.UserName = user;
            sc.Password = password;
            if (sc.SSLMode)
                sc.CertProvider.GetClientCertificates();
            sc.BSCIC.SetConnectionParams(sc.AudioCodec, sc.KeepAliveInterval, sc.ApplicationType);
            sc.DefaultConnect();
            return sc;
        }

        [Fact]
        public void LogonReachesLoggedOnStateWithTheAssetTheSiteGave()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            bool success = false;
            se.OnLogonSuccess += (s, ans) => success = true;

            Assert.True(ui.Pump(() => success), "no logon success");
            Assert.True(se.LoggedIn);
            Assert.Empty(h.Errors);
            var session = Assert.Single(server.Sessions);
            Assert.True(session.LoggedOn);
            Assert.Equal("alice", session.UserName);
            Assert.Equal(session.AssetID, se.MyAssetID);
            Assert.Equal(1, RIOSSiteClient.GetPortSiteID(se.MyAssetID));
            // Own asset's name came as a CI update.
            Assert.True(ui.Pump(() => h.Assets.MyAsset != null && h.Assets.MyAsset.AssetName == "alice"));
        }

        [Theory]
        [InlineData("alice", "wrong", "Invalid Password")]
        [InlineData("nobody", "secret", "does not exist")]
        public void BadCredentialsAreRefusedAndReported(string user, string password, string message)
        {
            var h = new Handlers();
            var se = LogOn(h, user, password);

            Assert.True(ui.Pump(() => h.Errors.Count > 0), "no logon error");
            Assert.Contains(message, h.Errors[0]);
            Assert.False(se.LoggedIn);
            Assert.True(ui.Pump(() => server.Sessions.Length == 0), "link not dropped");
        }

        [Fact]
        public void KeepAliveReachesSiteAndDroppedLinkIsSeenAndLoggedOnAgain()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            var first = server.Sessions.Single();
            Assert.True(ui.Pump(() => first.KeepAlives > 0, 2500), "no keep-alive");

            // The site drops the link: the client sees it and logs on again at once.
            first.Close();
            Assert.True(ui.Pump(() => h.States.Contains(ClientConnectionState.cstDisconnected)));
            Assert.True(ui.Pump(() => server.Sessions.Any(s => s != first && s.LoggedOn)), "no new logon");

            // The client disconnects: the site sees the link end, and no new one comes.
            var closed = new ManualResetEventSlim();
            server.SessionClosed += s => closed.Set();
            se.Disconnect();
            Assert.True(closed.Wait(3000));
            ui.Pump(() => false, 300);
            Assert.Empty(server.Sessions);
        }

        [Fact]
        public void AssetOfAnotherClientLandsInAllAssets()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            var other = LogOn(new Handlers(), "bob", "pw");
            Assert.True(ui.Pump(() => other.LoggedIn));

            Asset bob = null;
            Assert.True(ui.Pump(() => h.Assets.TryGetAsset(new AssetID(other.MyAssetID), out bob) && bob.AssetName == "bob"));
            Assert.NotEqual(se.MyAssetID, other.MyAssetID);
        }

        [Fact]
        public void NetCreatedByClientComesBackIntoAllNets()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            string name = "Ops " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var member = new TNetMember { Type = (ushort)NETMEMBER_TYPE.NMT_PORT, Priority = 1, ID = se.MyAssetID };

            se.BSCIC.CreateNet(NET_TYPE.NT_DISPATCHGROUP, name, new List<TNetMember> { member });

            Net net = null;
            Assert.True(ui.Pump(() => (net = AllNets.GetNetsByType(NetType.NT_DISPATCHGROUP).FirstOrDefault(n => n.name == name)) != null));
            Assert.Equal(1u, net.net_id >> 16);
            var m = Assert.Single(net.net_members);
            Assert.Equal(se.MyAssetID, m.siteID << 16 | m.portIndex);
        }

        [Fact]
        public void NetDeletedOnTheSiteLeavesTheChannelsAndTheTeams()
        {
            SiteRig.ForgetNets();
            if (MapCollabTeams.AllTeams == null)
                MapCollabTeams.Init();
            var channels = new AllChannels(new ChannelsPreferences(), new AllAssets());
            var se = LogOn(new Handlers(), "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            var members = new List<TNetMember> { new TNetMember { Type = (ushort)NETMEMBER_TYPE.NMT_PORT, Priority = 1, ID = se.MyAssetID } };
            se.BSCIC.CreateNet(NET_TYPE.NT_TALKGROUP, "North", members);
            se.BSCIC.CreateNet(NET_TYPE.NT_TALKGROUP, "South", members);
            se.BSCIC.CreateNet(NET_TYPE.NT_MAP, "Search team", members);
            Assert.True(ui.Pump(() => channels.Items.Count == 2 && MapCollabTeams.AllTeams.Count == 1));

            se.BSCIC.RemoveNet(channels.Items.Single(c => c.Name == "North").Id);
            se.BSCIC.RemoveNet(MapCollabTeams.AllTeams.Single().team_id.id);

            Assert.True(ui.Pump(() => channels.Items.Count == 1 && MapCollabTeams.AllTeams.Count == 0));
            Assert.Equal("South", channels.Items.Single().Name);
        }

        [Fact]
        public void UserAddedThroughUdbIsListedAndCanLogOn()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            var add = new UDBOperation { UDBCommand = UDBCommandCode.ADD_USER };
            add.Users.Add(new RIOSUserRecord { LogonName = "carol", DisplayName = "Carol", LogonPass = "pw3", UserStatus = UserStatusType.ENABLED, AccessGroupId = 1 });
            se.SendToUDB(add);
            se.SendToUDB(new UDBOperation { UDBCommand = UDBCommandCode.LIST_USERS });

            Assert.True(ui.Pump(() => h.Udb.Count == 2));
            Assert.Equal(0u, h.Udb[0].status_code);
            Assert.Contains(h.Udb[1].Users, u => u.LogonName == "carol" && u.UserID == h.Udb[0].Users[0].UserID);
            var carol = LogOn(new Handlers(), "carol", "pw3");
            Assert.True(ui.Pump(() => carol.LoggedIn));

            // The user list is long enough to come zlib-compressed, and is read intact.
            Assert.True(server.Sessions.First(s => s.UserName == "alice").CompressedFrames > 0);

            // Adding the same logon name again is refused.
            se.SendToUDB(add);
            Assert.True(ui.Pump(() => h.Udb.Count == 3));
            Assert.NotEqual(0u, h.Udb[2].status_code);
        }

        /// <summary>As SiteConfigEntry.GetAllConfig/WriteConfig do: nothing set yet is an error; what is set comes back.</summary>
        [Fact]
        public void SiteConfigWrittenByClientIsWhatALaterGetReturns()
        {
            var h = new Handlers();
            var se = LogOn(h, "alice", "secret");
            Assert.True(ui.Pump(() => se.LoggedIn));
            se.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_GET_ALL_CONFIG, site_id = 1, Guid = new byte[16] });
            Assert.True(ui.Pump(() => h.Config.Count == 1));
            Assert.Equal(ConfigOperation.CMD_CONFIG_ERROR, h.Config[0].CmdCode);

            var guid = Guid.NewGuid().ToByteArray();
            var all = new RIOSGlobalConfig { Guid = guid };
            se.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_SET_ALL_CONFIG, site_id = 1, Config = all, Guid = guid });
            se.SendConfigCommand(new ConfigCommand { CmdCode = ConfigOperation.CMD_GET_ALL_CONFIG, site_id = 1, Guid = new byte[16] });

            Assert.True(ui.Pump(() => h.Config.Count == 3));
            Assert.Equal(ConfigOperation.CFG_UPDATE_DEVICE, h.Config[1].CmdCode);
            Assert.Equal(ConfigOperation.CMD_GET_ALL_CONFIG, h.Config[2].CmdCode);
            Assert.Equal(guid, h.Config[2].Config.Guid);
        }

    }
}
