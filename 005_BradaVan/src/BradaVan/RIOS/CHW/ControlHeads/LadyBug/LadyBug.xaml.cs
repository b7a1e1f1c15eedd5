using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.LadyBug
{
    public partial class LadyBug : LOHeadControlBase
    {
        public LadyBug()
        {
            InitializeComponent();
        }

        public override LOID LOID
        {
            get { return LOID.LadyBug; }
        }
    }
}
