/*
 * Backs a progress window that shows a growing list of status lines. Each update appends the text
 * with a carriage return and scrolls to the end. Errors while updating are logged instead of
 * thrown. The hide button only hides the window, so it can still receive updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHW.GpsView
{
    /// <summary>
    /// Interaction logic for Loading.xaml
    /// </summary>
    public partial class Loading : Window
    {
        public Loading()
        {
            InitializeComponent();
            txtBlock1.AppendText("Loading GPSViewer..\r");
        }

        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            this.Visibility = Visibility.Hidden;
        }

        public void UpdateStatus(string status)
        {
            try
            {
                txtBlock1.AppendText(status + "\r");
                txtBlock1.ScrollToEnd();
            }
            catch (Exception exc)
            {
                Log.WriteException("LoadingWindow", exc);
            }

        }

    }
}
