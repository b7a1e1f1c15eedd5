using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.SkyTerra
{
    public partial class SkyTerra : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        public SkyTerra()
        {
            InitializeComponent();
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.SKYTERRA; }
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
