/*
 * Window hosting an access-groups control whose group editing is turned off by DisableGroupEditing
 * once the window has loaded.
 */
using System.Windows;

namespace PELDATRA
{
    /// <summary>
    /// Interaction logic for Window_AssignAccessGroup.xaml
    /// </summary>
    public partial class Window_AssignAccessGroup : Window
    {
        public Window_AssignAccessGroup()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            AccessGroupsCtrl.DisableGroupEditing();
        }
    }
}
