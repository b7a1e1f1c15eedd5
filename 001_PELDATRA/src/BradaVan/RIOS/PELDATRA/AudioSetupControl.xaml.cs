using System.Windows.Controls;

namespace BradaVan.RIOS.PELDATRA
{
    /// <summary>
    /// Audio devices of the client configuration model.
    /// </summary>
    public partial class AudioSetupControl : UserControl
    {
        public AudioSetupControl()
        {
            InitializeComponent();
        }
    }
}
