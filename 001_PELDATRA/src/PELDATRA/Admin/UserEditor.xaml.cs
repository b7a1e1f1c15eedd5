/*
 * Keeps two detail editors in step with two list selections. Choosing a user or an access group
 * looks up the entry by its list position in the window's RIOSUsersModel and hands it to the
 * matching editor control as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for UserEditor.xaml
    /// </summary>
    public partial class UserEditor : Window
    {
        public UserEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SelectedIndex is -1 when the selection is cleared. The detail editor then keeps showing
        /// the last user instead of being reset. DataContext must be a RIOSUsersModel, or the cast
        /// throws.
        /// </summary>
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lbox = (ListBox)sender;
            RIOSUsersModel dset = (RIOSUsersModel)DataContext;
            if (lbox.SelectedIndex != -1)
            {
                UserCtrl.DataContext = dset.getSelectedUser(lbox.SelectedIndex);
            }
        }

        private void AccessGroupsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox lbox = (ListBox)sender;
            RIOSUsersModel dset = (RIOSUsersModel)DataContext;
            if (lbox.SelectedIndex != -1)
            {
                GroupCtrl.DataContext = dset.getSelectedGroup(lbox.SelectedIndex);
            }
        }

        private void tabControl1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
