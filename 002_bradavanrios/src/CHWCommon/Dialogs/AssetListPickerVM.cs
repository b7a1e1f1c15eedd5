using System;
using System.Collections.Generic;
using System.Linq;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;

namespace BradaVan.RIOS.CHWCommon.Dialogs
{
    /// <summary>Offers the known assets that pass the options and the filter; Pick raises AssetPicked.</summary>
    public class AssetListPickerVM : ViewModelBase
    {
        Asset m_selectedAsset;

        public AssetListPickerVM(AssetPickerOptions options, Func<Asset, bool> filter, IAssetRepository allAssets)
        {
            Assets = allAssets.Items.Where(a =>
                !(options.HasFlag(AssetPickerOptions.RemoveDefault) && a.AssetID == allAssets.MyAssetID)
                && !(options.HasFlag(AssetPickerOptions.DontShowDisabledAssets) && a.AssetID.PortNumber == 0)
                && (filter == null || filter(a))).ToList();
            PickCommand = new GUIAction(x => AssetPicked?.Invoke(this, new AssetSelectedEventArgs(SelectedAsset)), x => SelectedAsset != null, "Add");
        }

        public event EventHandler<AssetSelectedEventArgs> AssetPicked;

        public List<Asset> Assets { get; }
        public GUIAction PickCommand { get; }

        public Asset SelectedAsset
        {
            get { return m_selectedAsset; }
            set { m_selectedAsset = value; OnPropertyChanged(nameof(SelectedAsset)); }
        }
    }
}
