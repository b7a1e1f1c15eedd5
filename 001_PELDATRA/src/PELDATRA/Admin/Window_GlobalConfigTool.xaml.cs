/*
 * Ties the site connections of the global configuration model to the window's lifetime. Loading
 * the window reconnects the sites, and closing it disconnects all of them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_GlobalConfigTool.xaml
    /// </summary>
    public partial class Window_GlobalConfigTool : Window
    {
        public Window_GlobalConfigTool()
        {
            InitializeComponent();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // A null DataContext skips the call. Any other value must be a GlobalConfigModel, or
            // the cast throws.
            GlobalConfigModel global = (GlobalConfigModel)DataContext;
            if (global != null)
            {
                global.DisconnectAllSites();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GlobalConfigModel global = (GlobalConfigModel)DataContext;
            if (global != null)
            {
                global.ReconnectSites();
            }
        }
   }
}
