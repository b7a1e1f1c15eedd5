using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace BradaVan.RIOS.CHW.ControlHeads.RF5800H
{
    public partial class RF5800H : LOHeadControlBase
    {
        public RF5800H()
        {
            InitializeComponent();
        }

        public override LOID LOID
        {
            get { return LOID.RF5800H; }
        }
    }
}
