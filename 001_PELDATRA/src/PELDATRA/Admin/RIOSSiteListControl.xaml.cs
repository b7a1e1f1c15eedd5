using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The global site list and options of the global configuration being edited.
    /// </summary>
    public partial class RIOSSiteListControl : UserControl
    {
        public RIOSSiteListControl()
        {
            InitializeComponent();
        }
    }
}
