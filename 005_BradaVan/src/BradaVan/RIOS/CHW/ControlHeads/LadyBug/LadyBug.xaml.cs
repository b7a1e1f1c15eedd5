using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.LadyBug
{
    public partial class LadyBug : ControlHeadUserControlBase
    {
        public LOHeadViewModel VM { get; private set; }

        public LadyBug()
        {
            InitializeComponent();
            VM = new LOHeadViewModel();
            DataContext = VM;
        }

        public override LOID LOID
        {
            get { return LOID.LadyBug; }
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
