using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.Channels.Model
{
    /// <summary>Channels no site feeds, for trying the channel views without a connection: one channel holding the given asset.</summary>
    public class AllChannelsMock : AllChannels
    {
        public AllChannelsMock(AssetID myAssetId, ChannelsPreferences prefs, IAssetRepository assets)
            : base(prefs, assets)
        {
            var channel = new Channel(assets) { Id = 1, Name = "Test channel", Enabled = true };
            channel.Members.Add(new ChannelMember(channel, myAssetId, assets));
            Items.Add(channel);
        }
    }
}
