using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.SkyTerra
{
    public partial class SkyTerra : LOHeadControlBase
    {
        public SkyTerra()
        {
            InitializeComponent();
        }

        public override LOID LOID
        {
            get { return LOID.SKYTERRA; }
        }
    }
}
