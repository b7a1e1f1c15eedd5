using System.Windows.Controls;

namespace BradaVan.RIOS.PELDATRA
{
    /// <summary>
    /// General client settings of the client configuration model.
    /// </summary>
    public partial class RIOSClientCfgCtrl : UserControl
    {
        public RIOSClientCfgCtrl()
        {
            InitializeComponent();
        }
    }
}
