/*
 * Window that hosts the port permissions grid. When it closes, it commits any edit still open in
 * the grid so the last change is kept.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_PortPermissions.xaml
    /// </summary>
    public partial class Window_PortPermissions : Window
    {
        public Window_PortPermissions()
        {
            InitializeComponent();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PortPermissionsControl1.dataGrid1.CommitEdit();
        }
    }
}
