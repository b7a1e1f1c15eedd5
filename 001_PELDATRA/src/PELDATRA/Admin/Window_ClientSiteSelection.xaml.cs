/*
 * Code-behind for the client site selection window. It only loads the XAML layout and holds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_ClientSiteSelection.xaml
    /// </summary>
    public partial class Window_ClientSiteSelection : Window
    {
        public Window_ClientSiteSelection()
        {
            InitializeComponent();
        }
    }
}
