using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.RF5800H
{
    public partial class RF5800H : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        public RF5800H()
        {
            InitializeComponent();
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.RF5800H; }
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
