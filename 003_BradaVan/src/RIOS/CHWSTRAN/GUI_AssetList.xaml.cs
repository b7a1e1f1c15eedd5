using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHWSTRAN
{
    /// <summary>
    /// A list of assets. AddCommand picks more from AllAssets with Window_AssetPicker; RemoveCommand
    /// drops the selected ones.
    /// </summary>
    public partial class GUI_AssetList : UserControl
    {
        public GUI_AssetList()
        {
            Assets = new ObservableCollection<Asset>();
            AddCommand = new GUIAction(param => AddAssets(), "Add");
            RemoveCommand = new GUIAction(param => RemoveAssets(), param => lvAssets.SelectedItem != null, "Remove");
            InitializeComponent();
        }

        public event EventHandler DoubleClicked;

        public GUIAction AddCommand { get; private set; }
        public GUIAction RemoveCommand { get; private set; }

        public IAssetRepository AllAssets { get; set; }

        public ObservableCollection<Asset> Assets { get; private set; }

        public Asset[] SelectedAssets
        {
            get { return lvAssets.SelectedItems.Cast<Asset>().ToArray(); }
        }

        private void AddAssets()
        {
            var picker = new Window_AssetPicker(AllAssets);
            picker.AssetsSelected += (sender, e) =>
            {
                foreach (Asset a in picker.SelectedAssets)
                {
                    if (!Assets.Any(x => x.AssetID.Equals(a.AssetID)))
                        Assets.Add(a);
                }
            };
            picker.ShowDialog();
        }

        private void RemoveAssets()
        {
            foreach (Asset a in SelectedAssets)
                Assets.Remove(a);
        }

        private void lvAssets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (lvAssets.SelectedItem != null && DoubleClicked != null)
                DoubleClicked(this, EventArgs.Empty);
        }
    }
}
