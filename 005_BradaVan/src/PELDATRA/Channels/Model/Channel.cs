using System;
using System.Collections.ObjectModel;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.Channels.Model
{
    /// <summary>
    /// A channel: a conference net of the site with its members. TempChannel holds the members
    /// picked for PTT on this channel.
    /// </summary>
    public class Channel : ViewModelBase
    {
        private string m_name;
        private bool m_enabled;

        public Channel(IAssetRepository assets)
        {
            Assets = assets;
            Members = new ObservableCollection<ChannelMember>();
        }

        public event EventHandler ChannelMemberChanged;

        public IAssetRepository Assets { get; private set; }

        public uint Id { get; set; }

        public string Name
        {
            get { return m_name; }
            set { ChangeAndNotify(ref m_name, value, () => Name); }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { ChangeAndNotify(ref m_enabled, value, () => Enabled); }
        }

        public bool IsPrivate { get; set; }

        public uint NetOwnerId { get; set; }

        public ObservableCollection<ChannelMember> Members { get; private set; }

        public Channel TempChannel { get; set; }

        /// <summary>Raises ChannelMemberChanged with the member as sender.</summary>
        internal void OnMemberChanged(ChannelMember member)
        {
            member.Refresh();
            if (ChannelMemberChanged != null)
            {
                ChannelMemberChanged(member, EventArgs.Empty);
            }
        }
    }
}
