/*
 * WPF options panel that copies each password edit into its GlobalConfigModel data context's
 * temporary configuration.
 */
namespace PELDATRA.Admin
{
    public partial class GlobalSiteOptionsCtrl : System.Windows.Controls.UserControl
    {
        public GlobalSiteOptionsCtrl()
        {
            InitializeComponent();
        }

        void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // The cast throws if DataContext is not a GlobalConfigModel; PasswordBox.Password
            // cannot be data-bound, so it is copied here instead.
            var model = (GlobalConfigModel)DataContext;
            var box = (System.Windows.Controls.PasswordBox)sender;
            model.TempAllConfig.GlobalConfigPwd = box.Password;
        }
    }
}
