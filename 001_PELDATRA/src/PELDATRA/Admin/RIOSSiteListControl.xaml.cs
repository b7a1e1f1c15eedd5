using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The global site list (with Add Site and Remove Site) and options of the global configuration being edited.
    /// </summary>
    public partial class RIOSSiteListControl : UserControl
    {
        public RIOSSiteListControl()
        {
            InitializeComponent();
        }
    }
}
