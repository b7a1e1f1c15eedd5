using System.Runtime.InteropServices;
using BradaVan.RIOS.CHWCommon.BSCI;
using Xunit;

namespace RIOS.Tests
{
    public class BsciStructTests
    {
        [Fact]
        public void AudioBlockHeaderPacksTo17BytesAfterTheSendShift()
        {
            // as BSCIClient.Send_AudioBlock: marshal, then move bytes 12..19 down to 9..16
            var msg = new TBSCI_AudioBlock { Code = (uint)BSCI_MESSAGE_CODES.BSCI_AUDIO_BLOCK_EX, StreamID = 3, sourceNetId = 0x01020304, sourcePortId = 0x0A0B0C0D };
            int hdrsize = Marshal.SizeOf(msg) - 3;
            byte[] header = MarshalUtils.StructureToByteArray(msg);
            for (int i = 0; i < 8; i++)
                header[i + 9] = header[i + 12];

            Assert.Equal(17, hdrsize);
            Assert.Equal(33, header[4]);
            Assert.Equal(3, header[8]);
            Assert.Equal(0x01020304, MarshalUtils.Int32FromBytes(header, 9));
            Assert.Equal(0x0A0B0C0D, MarshalUtils.Int32FromBytes(header, 13));
        }

        [Fact]
        public void UpdateMessagesHaveTheSizesTheUpdateExchangeUses()
        {
            TBSCI_UpdateAck ua;
            ua.MsgSize = 12;
            ua.Code = (uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_ACK;
            ua.Ack = 0;
            byte[] buf = MarshalUtils.StructureToByteArray(ua, new byte[12], 0);
            Assert.Equal(31, MarshalUtils.Int32FromBytes(buf, 4));
            Assert.Equal(16, Marshal.SizeOf(typeof(TBSCI_UpdateReq)));
            Assert.Equal(20, Marshal.SizeOf(typeof(TBSCI_AudioActive)));

            // UPDATE_ANS as received: Result is the update size
            var frame = new byte[12];
            MarshalUtils.Int32ToBytes(12, frame, 0);
            MarshalUtils.Int32ToBytes((uint)BSCI_MESSAGE_CODES.BSCI_UPDATE_ANS, frame, 4);
            MarshalUtils.Int32ToBytes(4096, frame, 8);
            object o = new TBSCI_UpdateAns();
            MarshalUtils.ByteArrayToStructure(frame, ref o);
            Assert.Equal(4096u, ((TBSCI_UpdateAns)o).Result);
        }

        [Fact]
        public void PhoneFlowControlAndDtmfTriggerItemsKeepTheirOwnNames()
        {
            var flow = new TCFGItem();
            flow.SetItemCode((uint)CFGItemDef.CI_MPHONE_FLOWCONTROL_OVERRIDE);
            var dtmf = new TCFGItem();
            dtmf.SetItemCode((uint)CFGItemDef.CI_MPHONE_DTMF_TRIGGER);
            Assert.StartsWith("ItemCode=CI_MPHONE_FLOWCONTROL_OVERRIDE ", flow.ToString());
            Assert.StartsWith("ItemCode=CI_MPHONE_DTMF_TRIGGER ", dtmf.ToString());
        }
    }
}
