using System.Windows.Controls;

namespace BradaVan.RIOS.CHW.ServerControls
{
    /// <summary>
    /// Video-recording database settings of the client configuration model.
    /// </summary>
    public partial class Ctrl_VideoSettings : UserControl
    {
        public Ctrl_VideoSettings()
        {
            InitializeComponent();
        }
    }
}
