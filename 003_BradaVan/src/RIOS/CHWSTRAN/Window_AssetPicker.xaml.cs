/*
 * Lists the repository's assets but leaves out those whose port number falls in the range set by
 * the two constants. When the list is double-clicked, it reports the selected assets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// Interaction logic for Window_AssetPicker.xaml
    /// </summary>
    public partial class Window_AssetPicker : Window
    {
        private const int cDOPBasePort = 1001;
        private const int cMaxDOPs = 500;

        public Window_AssetPicker(IAssetRepository allAssets)
        {
            InitializeComponent();
            Topmost = true;
            assList.AllAssets = allAssets;
            foreach (Asset ass in allAssets.Items)
            {
                // Ports 1001 through 1501 inclusive are skipped: port 1000 or 1502 is shown, while
                // port 1001 or 1501 is not.
                if (ass.AssetID.PortNumber < cDOPBasePort ||
                    ass.AssetID.PortNumber > cDOPBasePort + cMaxDOPs)
                {
                    assList.Assets.Add(ass);
                }
            }
        }

        public Asset[] SelectedAssets;
        public event EventHandler AssetsSelected;

        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void assList_DoubleClicked(object sender, EventArgs e)
        {
            // SelectedAssets is filled before the event is raised, so handlers can read it from
            // the sender.
            SelectedAssets = assList.SelectedAssets;
            if (AssetsSelected != null)
                AssetsSelected(this, EventArgs.Empty);
        }
    }
}
