/*
 * Window that hosts the site information control. ShowActiveSSLOption shows or hides one row of
 * that control's grid by changing the row's height.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO.Ports;

namespace PELDATRA.Admin
{
    /// <summary>
    /// Interaction logic for Window_BasicSiteInfo.xaml
    /// </summary>
    public partial class Window_BasicSiteInfo : Window
    {
        private bool mShowActiveSSL = false;

        public Window_BasicSiteInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resizes row index 4 of grdSiteProps to 40 units when true and 0 when false. This
        /// collapses the row without removing its contents. The grid must have at least five row
        /// definitions.
        /// </summary>
        public bool ShowActiveSSLOption
        {
            get { return mShowActiveSSL; }
            set
            {
                mShowActiveSSL = value;
                if (mShowActiveSSL == true)
                {
                    ctrlSiteInfo.grdSiteProps.RowDefinitions[4].Height = new GridLength(40);
                }
                else
                {
                    ctrlSiteInfo.grdSiteProps.RowDefinitions[4].Height = new GridLength(0);
                }
            }
        }

        private void Ctrl_BasicSiteInfomation_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
