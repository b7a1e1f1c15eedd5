using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using BradaVan.RIOS.CHW.ControlHeads;
using BradaVan.RIOS.CHW.ControlHeads.RIOSLite;
using BradaVan.RIOS.CHW.ControlHeads.URC200;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.BSCI;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using BradaVan.RIOS.CHWCommon.RSCP;
using Xunit;

// MsgService's RSCP link is one static; tests that send through it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RIOS.Tests
{
    public class ControlHeadTests
    {
        // the LO payloads that went out through MsgService's RSCP link, header checked
        static List<byte[]> CaptureLO(Action send, AssetID asset, LOID loid)
        {
            var client = new RSCPClient();
            var payloads = new List<byte[]>();
            client.OnSendRSCPMessage += f =>
            {
                Assert.Equal((int)RSCP_CODES.RSCP_SPECIAL_WINDOW_DATA, MarshalUtils.Int32FromBytes(f, 4));
                Assert.Equal((int)asset.CPPID, MarshalUtils.Int32FromBytes(f, 8));
                Assert.Equal((int)loid, MarshalUtils.Int32FromBytes(f, 12));
                payloads.Add(new ArraySegment<byte>(f, 16, f.Length - 16).ToArray());
            };
            MsgService.RscpClient = client;
            send();
            return payloads;
        }

        static byte[] LO(int code, byte[] body)
        {
            var m = new MemoryStream();
            m.Write(BitConverter.GetBytes(code), 0, 4);
            m.Write(body, 0, body.Length);
            return m.ToArray();
        }

        [Fact]
        public void ButtonHeadSendsItsCommandCodeAndEntryAsLOMessages()
        {
            var vm = new LOHeadViewModel { RelatedAsset = new AssetID(7, 3), LOID = LOID.RF5800H, Entry = "30.000" };

            var sent = CaptureLO(() =>
            {
                vm.Press.Execute(651);      // RF5800H_MODULATION_CLICK
                vm.SendEntry.Execute("653"); // RF5800H_NEW_RX_FREQ, as the XAML's CommandParameter gives it
            }, vm.RelatedAsset, LOID.RF5800H);

            Assert.Equal(2, sent.Count);
            Assert.Equal(BitConverter.GetBytes(651), sent[0]);
            Assert.Equal(LO(653, Encoding.ASCII.GetBytes("30.000\0")), sent[1]);
        }

        [Fact]
        public void ButtonHeadSendsNoEntryWhenItIsBlank()
        {
            var vm = new LOHeadViewModel { RelatedAsset = new AssetID(7, 4), LOID = LOID.SmartBug, Entry = "  " };

            var sent = CaptureLO(() => vm.SendEntry.Execute(906), vm.RelatedAsset, LOID.SmartBug);

            Assert.Empty(sent);
        }

        [Fact]
        public void ButtonHeadShowsTheDevicesDisplayLines()
        {
            var vm = new LOHeadViewModel();
            var changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            vm.ProcessLOMessage(LO((int)LOCommonCommand.DISPLAY_LINE2, Encoding.ASCII.GetBytes("GROUP 2\0")));
            vm.ProcessLOMessage(LO((int)LOCommonCommand.DISPLAY_LINE1, Encoding.ASCII.GetBytes("CH 14\0")));
            vm.ProcessLOMessage(new byte[] { 7, 0 });

            Assert.Equal("CH 14", vm.DisplayLine1);
            Assert.Equal("GROUP 2", vm.DisplayLine2);
            Assert.Equal(new[] { "DisplayLine2", "DisplayLine1" }, changed);
        }

        [Fact]
        public void Urc200StatePduFillsTheRadioStateAndSkipsUnknownIEs()
        {
            var body = new MemoryStream();
            foreach (int v in new[] { (int)URC200IE.RXFreq, 225000, 99, 5, (int)URC200IE.Modulation, (int)URC200Modulation.FM, (int)URC200IE.Channel, 12, 3 })
                body.Write(BitConverter.GetBytes(v), 0, 4);
            byte[] msg = LO((int)URC200LOCommand.URC200_STATE, body.ToArray());

            // as the URC200 panel does with a State message
            var st = new URC200State();
            st.Decode(URC200PDU.State, msg, 4, msg.Length - 4);
            var vm = new URC200ViewModel { RadioState = st };

            Assert.Equal(600, (int)URC200LOCommand.URC200_STATE);
            Assert.Equal("225.000", vm.RadioState.RXFreq);
            Assert.Equal(URC200Modulation.FM, vm.RadioState.Modulation);
            Assert.Equal(12, vm.RadioState.Channel);
            Assert.Equal(URC200TXPower.Unknown, vm.RadioState.TXPower);
        }

        [Fact]
        public void RIOSLiteShowsPlaceholdersUntilTheFirstStateArrives()
        {
            var vm = new RIOSLiteViewModel();
            Assert.Equal("-?-", vm.BatteryLevel);

            var pb = new MemoryStream();
            ProtoBuf.Serializer.Serialize(pb, new bradavan.rios.rioslite.RIOSLiteStats { battery_power = 87.5, roundtrip_time = 40 });
            byte[] msg = LO((int)RIOSLiteLOCommand.LO_RIOSLite_STATE, pb.ToArray());
            vm.RLStatus = ProtoBuf.Serializer.Deserialize<bradavan.rios.rioslite.RIOSLiteStats>(new MemoryStream(msg, 4, msg.Length - 4));

            Assert.Equal("87.50 %", vm.BatteryLevel);
            Assert.Equal("40 ms", vm.RoundTripTime);
        }
    }
}
