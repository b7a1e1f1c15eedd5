using System.Windows.Controls;

namespace BradaVan.RIOS.CHW
{
    /// <summary>
    /// The global options of the edited global configuration (TempAllConfig).
    /// </summary>
    public partial class Ctrl_GlobalOptionsList : UserControl
    {
        public Ctrl_GlobalOptionsList()
        {
            InitializeComponent();
        }
    }
}
