using System.IO;
using System.Windows.Input;
using BradaVan.RIOS.CHWCommon.ControlHeads;
using bradavan.rios.codan;
using PELDATRA.ControlHeads.CodanIP;

namespace BradaVan.RIOS.CHW.ControlHeads.CodanIP
{
    /// <summary>
    /// The Codan IP HF radio head. LO messages both ways are the CodanPduType as command code,
    /// then the CodanPDU protobuf.
    /// </summary>
    public partial class CodanEventViewer : ControlHeadUserControlBase
    {
        public CodanIPViewModel VM { get; private set; }

        public CodanEventViewer()
        {
            InitializeComponent();
            VM = new CodanIPViewModel();
            VM.CHWindow = this;
            VM.OnSendPDU += SendPDU;
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.LO_CODANLIB; }
        }

        public override void OnInitialize()
        {
            VM.Asset = ActualWindow.AssetID;
            VM.RelatedAsset = ActualWindow.AssetID;
            VM.LOID = LOID;
        }

        void SendPDU(CodanPDU pdu)
        {
            MemoryStream m = new MemoryStream();
            ProtoBuf.Serializer.Serialize(m, pdu);
            SendLOBinMessage((uint)pdu.PduType, m.ToArray());
        }

        public override void OnProcessLOMessage(byte[] messageData)
        {
            CodanPDU pdu = ProtoBuf.Serializer.Deserialize<CodanPDU>(new MemoryStream(messageData, 4, messageData.Length - 4));
            switch (pdu.PduType)
            {
                case CodanPduType.DISPLAY_STATE:
                    VM.RadioState = pdu.RadioState;
                    VM.RadioStateChanged();
                    break;
                case CodanPduType.CDN_RFU_CONTACTS:
                    VM.SetContacts(pdu.Contacts.ContactCalls);
                    break;
                case CodanPduType.CDN_RFU_CALLLOG:
                    VM.OnCallLogData(pdu);
                    break;
                case CodanPduType.CDN_RFU_CALL_EVENT:
                    VM.OnCallevent(pdu);
                    break;
                case CodanPduType.CDN_RFU_SECURE_STATE:
                    VM.OnSecureStateChanged(pdu);
                    break;
                case CodanPduType.CDN_RFU_MUTE_STATE:
                    VM.OnMuteStateChanged(pdu);
                    break;
                case CodanPduType.CDN_RFU_LOG:
                    VM.AddEvent(pdu.log_message);
                    break;
            }
        }

        private void PTT_Down(object sender, MouseButtonEventArgs e)
        {
            VM.AssetPtt(true);
        }

        private void PTT_Up(object sender, MouseButtonEventArgs e)
        {
            VM.AssetPtt(false);
        }

        private void CallLog_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (VM.SelectedCallLogEntry != null)
                VM.ShowCallLogDetail(VM.SelectedCallLogEntry);
        }
    }
}
