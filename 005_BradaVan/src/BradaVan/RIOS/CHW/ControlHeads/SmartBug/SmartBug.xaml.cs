using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.SmartBug
{
    public partial class SmartBug : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        public SmartBug()
        {
            InitializeComponent();
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.SmartBug; }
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
