using BradaVan.RIOS.CHWCommon.WindowSystem;

namespace PELDATRA.TransmissionLog
{
    public partial class TransmissionLogView : WindowBase
    {
        public TransmissionLogView()
        {
            InitializeComponent();
        }
    }
}
