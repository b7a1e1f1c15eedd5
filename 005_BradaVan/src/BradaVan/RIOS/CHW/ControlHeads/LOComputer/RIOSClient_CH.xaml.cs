using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.LOComputer
{
    public partial class RIOSClient_CH : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        public RIOSClient_CH()
        {
            InitializeComponent();
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.LOComputer; }
        }

        public override void OnInitialize()
        {
            VM.RelatedAsset = ActualWindow.AssetID;
            VM.LOID = LOID;
        }

        public override void OnProcessLOMessage(byte[] messageData)
        {
            VM.ProcessLOMessage(messageData);
        }
    }
}
