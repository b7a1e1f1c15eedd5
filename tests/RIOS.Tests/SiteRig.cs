using System;
using System.Collections.Generic;
using System.Threading;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.Nets;
using bradavan.rios.sw;
using bradavan.rios.config;
using Xunit;

namespace RIOS.Tests
{
    /// <summary>
    /// The classes whose tests use SiteRig or MsgService's static send event run alone, one after another:
    /// that event is shared by the whole process, and Mono's WinForms (forms, the link's keep-alive timer,
    /// DoEvents) was seen to hang when test threads drive it at once.
    /// </summary>
    [CollectionDefinition("Site", DisableParallelization = true)]
    public class SiteCollection
    {
    }

    /// <summary>
    /// The stand-in site server in this process and clients logged on to it as SiteLinkTests does. The module
    /// messages the site sends a client go to the given handler, as App's ConfModel_OnSiteModuleMessageReceived
    /// gets them, and its other messages to the message handler if given; the link's events run on the test
    /// thread while Ui pumps.
    /// </summary>
    class SiteRig : IDisposable
    {
        public readonly SiteLinkTests.UiLoop Ui = new SiteLinkTests.UiLoop();
        public readonly SiteServer.SiteServer Server = new SiteServer.SiteServer(1, new[] { "alice:secret", "bob:pw", "carol:pw3" });
        readonly List<RIOSSiteClient> clients = new List<RIOSSiteClient>();
        SynchronizationContext before;
        readonly int port;

        public SiteRig()
        {
            ForgetNets();
            port = Server.Start(0);
        }

        /// <summary>App's BSCI_NET_UPDATE case: the protobuf Net after TBSCI_NetUpdate and its members erases or updates the net in AllNets.</summary>
        public static void NetUpdate(BSCI_MESSAGE_CODES code, byte[] buffer)
        {
            if (code != BSCI_MESSAGE_CODES.BSCI_NET_UPDATE)
                return;
            int pb = 149 + BitConverter.ToUInt16(buffer, 147) * 8;
            var net = ProtoBuf.Serializer.Deserialize<Net>(new System.IO.MemoryStream(buffer, pb, buffer.Length - pb));
            if (!AllNets.EraseIfDeleted(net, buffer[145]))
                AllNets.ApplyNetUpdate(net);
        }

        /// <summary>Nets of earlier tests' servers (same site, same IDs) go first: a known ID is a change, not a new net.</summary>
        public static void ForgetNets()
        {
            foreach (NetType t in Enum.GetValues(typeof(NetType)))
                AllNets.GetNetsByType(t).ForEach(AllNets.EraseNet);
        }

        public RIOSSiteClient LogOn(string user, string password, Action<uint, byte[]> moduleMessage, BSCI_Application_Type type = BSCI_Application_Type.BSCIA_CLIENT, Action<BSCI_MESSAGE_CODES, byte[]> message = null)
        {
            if (SynchronizationContext.Current != Ui)
            {
                before = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(Ui);
            }
            var site = new RIOSLiteSite { siteID = 1, siteName = "Stand-in", siteIP = "127.0.0.1", sitePort = (uint)port, VPNType = "", isLogonSite = true };
            var sc = new RIOSSiteClient(site, SiteCertProvider.CertStorageMode.UseCryptoStore, type);
            sc.BSCIC.OnBSCIMessageReceived += (s, code, buffer) => { if (code == BSCI_MESSAGE_CODES.BSCI_LOGON_ANS) s.BSCIC.OnLogonComplete(); message?.Invoke(code, buffer); };
            sc.BSCIC.OnModuleMessageReceived += (s, mm, buffer) => moduleMessage(mm.DestinationModule, buffer);
            if (type == BSCI_Application_Type.BSCI_APP_FILE_TRANSFER)
                sc.KeepAliveInterval = 30; // as FileTransferSiteClient.InitSiteClient sets it
            clients.Add(sc);
            sc.UserName = user;
            sc.Password = password;
            sc.BSCIC.SetConnectionParams(sc.AudioCodec, sc.KeepAliveInterval, sc.ApplicationType);
            sc.DefaultConnect();
            Assert.True(Ui.Pump(() => sc.LoggedIn), "no logon");
            return sc;
        }

        public void Dispose()
        {
            var current = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Ui);
            foreach (var sc in clients)
                sc.Disconnect();
            Server.Stop();
            Ui.Close();
            SynchronizationContext.SetSynchronizationContext(current == Ui ? before : current);
        }
    }
}
