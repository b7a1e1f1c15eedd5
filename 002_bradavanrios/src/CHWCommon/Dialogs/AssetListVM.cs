using System;
using System.Collections.ObjectModel;
using System.Linq;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHWCommon.Dialogs
{
    public class AssetSelectedEventArgs : EventArgs
    {
        public AssetSelectedEventArgs(Asset selectedAsset)
        {
            SelectedAsset = selectedAsset;
        }

        public Asset SelectedAsset { get; }
    }

    /// <summary>
    /// A list of assets (AssetListView); Add and Delete are left to the owner through AddRequested and
    /// DeleteRequested.
    /// </summary>
    public class AssetListVM : ViewModelBase
    {
        Asset m_selectedAsset;

        /// <param name="editable">Add and Delete are offered.</param>
        /// <param name="selectMany">More than one asset can be selected.</param>
        public AssetListVM(AssetID[] assetIDs, bool editable, bool selectMany, IAssetRepository allAssets)
        {
            // Assets the repository does not know yet are listed by their ID.
            Assets = new ObservableCollection<Asset>(assetIDs.Select(id => allAssets.TryGetAsset(id, out Asset a) ? a : new Asset(id)));
            Editable = editable;
            SelectMany = selectMany;
            AddCommand = new GUIAction(x => AddRequested?.Invoke(this, new AssetSelectedEventArgs(SelectedAsset)), x => Editable, "Add...");
            DeleteCommand = new GUIAction(x => DeleteRequested?.Invoke(this, new AssetSelectedEventArgs(SelectedAsset)), x => Editable && SelectedAsset != null, "Delete");
        }

        public event EventHandler<AssetSelectedEventArgs> AddRequested;
        public event EventHandler<AssetSelectedEventArgs> DeleteRequested;

        public ObservableCollection<Asset> Assets { get; }
        public bool Editable { get; }
        public bool SelectMany { get; }
        public GUIAction AddCommand { get; }
        public GUIAction DeleteCommand { get; }

        public Asset SelectedAsset
        {
            get { return m_selectedAsset; }
            set { m_selectedAsset = value; OnPropertyChanged(nameof(SelectedAsset)); }
        }
    }
}
