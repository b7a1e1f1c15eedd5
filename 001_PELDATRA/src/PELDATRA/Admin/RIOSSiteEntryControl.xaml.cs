using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// The panels of one managed site server (SiteConfigEntry).
    /// </summary>
    public partial class RIOSSiteEntryControl : UserControl
    {
        public RIOSSiteEntryControl()
        {
            InitializeComponent();
        }
    }
}
