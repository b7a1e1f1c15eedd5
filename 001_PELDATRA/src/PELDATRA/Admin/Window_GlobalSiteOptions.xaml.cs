/*
 * Code-behind for the global site options window. Apart from loading the layout, its only logic is
 * a button handler that closes the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_GlobalSiteOptions.xaml
    /// </summary>
    public partial class Window_GlobalSiteOptions : Window
    {
        public Window_GlobalSiteOptions()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
