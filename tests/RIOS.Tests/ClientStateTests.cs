using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using bradavan.rios.sw;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.BSCIC;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.Nets;
using BradaVan.RIOS.CHWCommon.RSCP;
using PELDATRA.TransmissionLog;
using Xunit;

namespace RIOS.Tests
{
    public class ClientStateTests
    {
        // one {assetId, len, CI item} block of a BSCI asset update, the CI item in its short wire form
        static byte[] AssetUpdate(uint assetId, CIID code, byte[] value)
        {
            var ci = new TCFGItem();
            ci.SetItemCode((uint)code);
            ci.UpdateValueBuffer(value, (uint)value.Length);
            byte[] item = null;
            uint size = 0;
            ci.GetBuffer(ref item, ref size, true, true);
            var msg = new byte[16 + size];
            MarshalUtils.Int32ToBytes((uint)msg.Length, msg, 0);
            MarshalUtils.Int32ToBytes(assetId, msg, 8);
            MarshalUtils.Int32ToBytes(size, msg, 12);
            Buffer.BlockCopy(item, 0, msg, 16, (int)size);
            return msg;
        }

        [Fact]
        public void AssetUpdateLandsInAllAssetsAndRaisesItsEvents()
        {
            var assets = new AllAssets();
            var my = new AssetID(7, 3);
            assets.SetMyAsset(my);
            var changed = new List<AssetCIID>();
            var mine = new List<AssetCIID>();
            assets.AssetChanged += (s, e) => changed.Add(e.ChangedCIID);
            assets.MyAssetChanged += (s, e) => mine.Add(e.ChangedCIID);

            // as App hands on each block of BSCI_ASSET_UPDATE: id, buffer, offset of the item, its length
            byte[] name = AssetUpdate(my.CPPID, CIID.CI_SCREEN_PORT_NAME, Encoding.ASCII.GetBytes("Dispatch 3"));
            assets.Update(new AssetID((uint)MarshalUtils.Int32FromBytes(name, 8)), name, 16, MarshalUtils.Int32FromBytes(name, 12));
            byte[] tx = AssetUpdate(my.CPPID, CIID.CI_SCREEN_ACTIVITY_INDICATOR, BitConverter.GetBytes(2));
            assets.Update(my, tx, 16, tx.Length - 16);
            byte[] other = AssetUpdate(0x00070009, CIID.CI_SCREEN_PORT_NAME, Encoding.ASCII.GetBytes("Radio 9"));
            assets.Update(new AssetID(0x00070009), other, 16, other.Length - 16);

            Assert.True(assets.TryGetAsset(new AssetID(7, 3), out Asset a));
            Assert.Equal("Dispatch 3", a.AssetName);
            Assert.Equal(AssetActivityState.Transmit, a.ActivityState);
            Assert.Equal(new[] { AssetCIID.name, AssetCIID.curr_activity_state, AssetCIID.name }, changed.ToArray());
            Assert.Equal(new[] { AssetCIID.name, AssetCIID.curr_activity_state }, mine.ToArray());
            Assert.Equal(2, assets.Items.Count);
            Assert.Same(a, assets.MyAsset);
        }

        [Fact]
        public void AssetIDPacksSiteAboveAndPortBelow()
        {
            var id = new AssetID(0x0012, 0x0034);
            Assert.Equal(0x00120034u, id.CPPID);
            Assert.Equal(0x12, new AssetID(0x00120034).SiteID);
            Assert.Equal(0x34, new AssetID(0x00120034).PortNumber);
            Assert.True(id == new AssetID(0x00120034));
            Assert.False(id == null);
            Assert.Equal("18.52", id.ToString());
        }

        [Fact]
        public void NetUpdatesAddChangeAndEraseNets()
        {
            var seen = new List<string>();
            EventHandler<NetsEventArgs> added = (s, e) => { if (e.NetId == 0x00050101) seen.Add("added " + e.Net.name); };
            EventHandler<NetsEventArgs> changed = (s, e) => { if (e.NetId == 0x00050101) seen.Add("changed " + e.Net.name); };
            EventHandler<NetsEventArgs> removed = (s, e) => { if (e.NetId == 0x00050101) seen.Add("removed"); };
            AllNets.NetAdded += added;
            AllNets.NetChanged += changed;
            AllNets.NetRemoved += removed;
            try
            {
                // the protobuf Net as it follows TBSCI_NetUpdate on the wire
                var ms = new MemoryStream();
                ProtoBuf.Serializer.Serialize(ms, new Net { net_id = 0x00050101, name = "RX1 conf", net_type = NetType.Instant_Conference });
                AllNets.ApplyNetUpdate(ProtoBuf.Serializer.Deserialize<Net>(new MemoryStream(ms.ToArray())));
                AllNets.ApplyNetUpdate(new Net { net_id = 0x00050101, name = "RX1 renamed", net_type = NetType.Instant_Conference });

                Assert.True(AllNets.TryGetNet(0x00050101, out Net net));
                Assert.Equal("RX1 renamed", net.name);
                Assert.Contains(AllNets.GetNetsByType(NetType.Instant_Conference), n => n.net_id == 0x00050101);

                AllNets.EraseNet(net);
                AllNets.EraseNet(net);
                Assert.False(AllNets.TryGetNet(0x00050101, out net));
                Assert.Equal(new[] { "added RX1 conf", "changed RX1 renamed", "removed" }, seen);
            }
            finally
            {
                AllNets.NetAdded -= added;
                AllNets.NetChanged -= changed;
                AllNets.NetRemoved -= removed;
            }
        }

        [Fact]
        public void RscpSendsGoOutThroughTheLinkMsgServiceUses()
        {
            var client = new RSCPClient();
            var frames = new List<byte[]>();
            client.OnSendRSCPMessage += frames.Add;
            MsgService.RscpClient = client;

            MsgService.SendLOMessage(new byte[] { 1, 2, 3, 4 }, new AssetID(7, 3), LOID.T801);
            MsgService.SetNetVolume(0x00070001, 0.5);
            RscpClient.Send_MediaSessionCommand(Guid.Empty, (uint)MediaSessionCommands.RefreshVideo, 9);

            Assert.Equal(3, frames.Count);
            byte[] lo = frames[0];
            Assert.Equal(lo.Length, MarshalUtils.Int32FromBytes(lo, 0));
            Assert.Equal((int)RSCP_CODES.RSCP_SPECIAL_WINDOW_DATA, MarshalUtils.Int32FromBytes(lo, 4));
            Assert.Equal(0x00070003, MarshalUtils.Int32FromBytes(lo, 8));
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, new ArraySegment<byte>(lo, lo.Length - 4, 4));
            Assert.Equal((int)RSCP_CODES.RSCP_SET_NET_VOLUME, MarshalUtils.Int32FromBytes(frames[1], 4));
            Assert.Equal(0.5, BitConverter.ToDouble(frames[1], 12));
            Assert.Equal((int)RSCP_CODES.RSCP_MEDIA_SESSION_COMMAND, MarshalUtils.Int32FromBytes(frames[2], 4));
            Assert.Equal(2, MarshalUtils.Int32FromBytes(frames[2], 8));
        }

        [Fact]
        public void LegacyLogRecordBecomesAnEntryAndMarksTheReceivingAsset()
        {
            var assets = new AllAssets();
            byte[] name = AssetUpdate(0x00070003, CIID.CI_SCREEN_PORT_NAME, Encoding.ASCII.GetBytes("Dispatch 3"));
            assets.Update(new AssetID(0x00070003), name, 16, name.Length - 16);
            var log = new TransmissionLogVM(assets);
            TransmissionLogEntry heard = null;
            log.NewTransmissionLogEntry += (s, e) => heard = e.LogEntry;

            var rec = new MemoryStream();
            foreach (uint v in new uint[] { 1, 42, 0x00070009, 0, 0x00070003 })
                rec.Write(BitConverter.GetBytes(v), 0, 4);
            foreach (string s in new[] { "Dispatch 3", "U1", "Z1", "Ch 2", "" })
                rec.Write(Encoding.ASCII.GetBytes(s + "\0"), 0, s.Length + 1);
            log.AddTransmissionLogEntry(rec.ToArray());

            Assert.NotNull(heard);
            Assert.Equal(42u, heard.TransmissionId);
            Assert.Equal("Ch 2", heard.Channel);
            Assert.Equal(0u, heard.NetId);
            assets.TryGetAsset(new AssetID(0x00070003), out Asset a);
            Assert.Equal(heard.Timestamp, a.LastReceivedTransmission);

            // a record cut short is refused
            log.AddTransmissionLogEntry(new byte[10]);
            Assert.Single(log.LogEntries);

            // a double-click on the entry asks the screen to recall that transmission
            var frames = new List<byte[]>();
            var client = new RSCPClient();
            client.OnSendRSCPMessage += frames.Add;
            MsgService.RscpClient = client;
            log.MouseDoubleClickCommand.Execute(null);
            Assert.Equal(60, MarshalUtils.Int32FromBytes(frames.Single(), 4));
            Assert.Equal(0x00070003, MarshalUtils.Int32FromBytes(frames[0], 8));
            Assert.Equal(42, MarshalUtils.Int32FromBytes(frames[0], 12));
        }

        [Fact]
        public void LegacyClientFindsItsOwnPortWhenConfigurationUpdatesFinish()
        {
            var site = new WinMo5Client(1, new BSCIClient { MyAssetID = 0x00010005 });
            site.AddGlobalServerPort(0x00010005);
            bool finished = false;
            site.FinishedCIUpdates += s => finished = true;
            site.Event_FinishedCIUpdates();
            Assert.True(finished);
        }
    }
}
