/*
 * Code-behind for the user name and password logon control, which focuses the user ID box on load
 * and copies the typed password into the data context.
 */
using System.Windows;
using System.Windows.Controls;


namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Interaction logic for Ctrl_LogonToSite.xaml
    /// </summary>
    public partial class Ctrl_LogonToSite : UserControl
    {
        public Ctrl_LogonToSite()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbUserID.Focus();
        }
        
        private void tbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                ((dynamic)this.DataContext).PrimaryLogonPassword = ((PasswordBox)sender).Password;
            }
        }



    }
}
