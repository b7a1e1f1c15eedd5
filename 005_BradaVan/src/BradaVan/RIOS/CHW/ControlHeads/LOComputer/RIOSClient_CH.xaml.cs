using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.LOComputer
{
    public partial class RIOSClient_CH : LOHeadControlBase
    {
        public RIOSClient_CH()
        {
            InitializeComponent();
        }

        public override LOID LOID
        {
            get { return LOID.LOComputer; }
        }
    }
}
