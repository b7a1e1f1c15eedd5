/*
 * Code-behind for the user record editor. It shows the time-range panel only for time-limited
 * accounts. It also copies the password box's text into the model's TempUser, because
 * PasswordBox.Password cannot be bound.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for UserRecordEditor.xaml
    /// </summary>
    public partial class UserRecordEditor : UserControl
    {
        public UserRecordEditor()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
        }

        private void AccountStatus_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cbox = (ComboBox)sender;
            if (cbox.SelectedIndex != -1)
            {
                // Assumes the combo box items are in the same order as the UserStatusType values,
                // so item index n is read as enum value n.
                bradavan.rios.udb.UserStatusType status = (bradavan.rios.udb.UserStatusType)cbox.SelectedIndex;
                SPTimeRange.Visibility = status == bradavan.rios.udb.UserStatusType.TimeLimited ? 
                    Visibility.Visible : Visibility.Collapsed;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TextBox3_PasswordChanged(object sender, RoutedEventArgs e)
        {
            RIOSUsersModel dset = (RIOSUsersModel)DataContext;
            // Runs on every change, so TempUser always holds the box's current text. DataContext
            // must be a RIOSUsersModel.
            dset.TempUser.LoginPassword = ((PasswordBox)sender).Password;
        }

    }
}
