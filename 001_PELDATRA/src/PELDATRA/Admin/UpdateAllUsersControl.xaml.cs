/*
 * Code-behind for a user control that only loads its XAML layout and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for UpdateAllUsersControl.xaml
    /// </summary>
    public partial class UpdateAllUsersControl : UserControl
    {
        public UpdateAllUsersControl()
        {
            InitializeComponent();
        }

    }
}
