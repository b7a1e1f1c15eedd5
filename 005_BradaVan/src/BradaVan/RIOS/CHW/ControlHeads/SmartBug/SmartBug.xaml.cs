using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.SmartBug
{
    public partial class SmartBug : LOHeadControlBase
    {
        public SmartBug()
        {
            InitializeComponent();
        }

        public override LOID LOID
        {
            get { return LOID.SmartBug; }
        }
    }
}
