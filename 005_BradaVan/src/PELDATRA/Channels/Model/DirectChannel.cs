using System;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.ControlHeads;

namespace PELDATRA.Channels.Model
{
    /// <summary>One user that can be called directly; its values are read from the asset.</summary>
    public class DirectChannel : ViewModelBase
    {
        private readonly IAssetRepository m_assets;
        private bool m_isSelectedForPtt;

        public DirectChannel(AssetID assetId, IAssetRepository assets)
        {
            AssetId = assetId;
            m_assets = assets;
        }

        public AssetID AssetId { get; private set; }

        public DateTime LastTx { get; set; }

        public bool IsSelectedForPtt
        {
            get { return m_isSelectedForPtt; }
            set { ChangeAndNotify(ref m_isSelectedForPtt, value, () => IsSelectedForPtt); }
        }

        private Asset Asset
        {
            get
            {
                Asset asset;
                m_assets.TryGetAsset(AssetId, out asset);
                return asset;
            }
        }

        public string Name
        {
            get { return Asset == null ? "" : Asset.AssetName; }
        }

        /// <summary>A port is in use once the site has named it.</summary>
        public bool InUse
        {
            get { return Name.Length > 0; }
        }

        /// <summary>Only operator consoles take part in several channels at once.</summary>
        public bool MultiChannelCapable
        {
            get { return Asset != null && Asset.Swid == SWID.ClientOP; }
        }

        public int PortIndex
        {
            get { return AssetId.PortNumber; }
        }
    }
}
