using System;
using System.Collections.ObjectModel;

namespace PELDATRA.Channels.Model
{
    /// <summary>The channels of this console and the requests that change them at the site.</summary>
    public interface IChannelRepository
    {
        event EventHandler<RepositoryEventArgs<Channel>> Modified;
        event EventHandler<RepositoryEventArgs<Channel>> Deleted;
        event EventHandler SelectedPttChannelChanged;

        ObservableCollection<Channel> Items { get; }

        Channel SelectedPttChannel { get; set; }

        void Create(Channel channel);
        void Delete(Channel[] channels);
        void Enable(Channel[] channels);
        void Disable(Channel[] channels);
        void Rename(Channel channel, string name);

        void AddMembers(Channel channel, uint[] assetIds);
        void RemoveMembers(Channel channel, uint[] assetIds);
        void AddTempChannelMembers(Channel channel, uint[] assetIds);
        void RemoveTempChannelMembers(Channel channel, uint[] assetIds);

        void PttDown(Channel channel);
        void PttUp(Channel channel);
    }
}
