using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.Channels.Model
{
    /// <summary>One asset in a channel; its name and state are read from the asset repository.</summary>
    public class ChannelMember : ViewModelBase
    {
        private readonly IAssetRepository m_assets;

        public ChannelMember(Channel channel, AssetID netMemberId, IAssetRepository assets)
        {
            Channel = channel;
            NetMemberId = netMemberId;
            m_assets = assets;
        }

        public Channel Channel { get; private set; }

        public AssetID NetMemberId { get; private set; }

        public string Name
        {
            get
            {
                Asset asset;
                // An asset the repository does not know yet shows by its id.
                if (m_assets.TryGetAsset(NetMemberId, out asset))
                {
                    return asset.AssetName;
                }
                return NetMemberId.CPPID.ToString();
            }
        }

        internal void Refresh()
        {
            OnPropertyChanged("Name");
        }
    }
}
