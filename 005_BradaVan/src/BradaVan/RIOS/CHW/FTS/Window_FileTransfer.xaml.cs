/*
 * Code-behind for a WPF window derived from WindowBase, whose constructor builds the XAML-defined
 * content and then keeps the window above other windows.
 */
using System.Data.SqlTypes;
using System.Windows;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Dialogs;
using BradaVan.RIOS.CHWCommon.WindowSystem;

namespace BradaVan.RIOS.CHW.FTS
{
    /// <summary>
    /// Interaction logic for Window_FileTransfer.xaml
    /// </summary>
    public partial class Window_FileTransfer : BradaVan.RIOS.CHWCommon.WindowSystem.WindowBase
    {
        public Window_FileTransfer(IAssetRepository allAssets)
        {
            InitializeComponent();

            // Set after InitializeComponent, so this value replaces any Topmost setting made in
            // the XAML.
            this.Topmost = true;
        }

        private void Ctrl_FT_FileList_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
