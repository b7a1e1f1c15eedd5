/*
 * Code-behind for the certificate logon control, which only initializes its markup and adds no
 * logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    /// <summary>
    /// Interaction logic for Ctrl_LogonWithCert.xaml
    /// </summary>
    public partial class Ctrl_LogonWithCert : UserControl
    {
        public Ctrl_LogonWithCert()
        {
            InitializeComponent();
        }
    }
}
