using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using bradavan.rios.sw;
using BradaVan.RIOS.CHWCommon;
using BradaVan.RIOS.CHWCommon.Assets;
using BradaVan.RIOS.CHWCommon.Nets;

namespace PELDATRA.Channels.Model
{
    /// <summary>
    /// The channels are the site's conference nets as AllNets holds them. Changes are asked of the
    /// site's switch module; the channel list follows when the site answers with the net update.
    /// </summary>
    public class AllChannels : IChannelRepository
    {
        private readonly ChannelsPreferences m_prefs;
        private readonly IAssetRepository m_assets;
        private Channel m_selectedPttChannel;

        public AllChannels(ChannelsPreferences prefs, IAssetRepository assets)
        {
            m_prefs = prefs;
            m_assets = assets;
            Items = new ObservableCollection<Channel>();
            foreach (Net net in AllNets.GetNetsByType(NetType.Instant_Conference))
            {
                Apply(net);
            }
            AllNets.NetAdded += (s, e) => Apply(e.Net);
            AllNets.NetChanged += (s, e) => Apply(e.Net);
            AllNets.NetRemoved += (s, e) => Remove(e.Net.net_id);
            m_assets.AssetChanged += Assets_AssetChanged;
        }

        public event EventHandler<RepositoryEventArgs<Channel>> Modified;
        public event EventHandler<RepositoryEventArgs<Channel>> Deleted;
        public event EventHandler SelectedPttChannelChanged;

        public ObservableCollection<Channel> Items { get; private set; }

        public Channel SelectedPttChannel
        {
            get { return m_selectedPttChannel; }
            set
            {
                m_selectedPttChannel = value;
                uint id = value == null ? 0 : value.Id;
                m_prefs.Preferences.ptt_selected_channel_id = id;
                m_prefs.MarkDirty();
                MsgService.SetFootPedalChannel(id);
                if (SelectedPttChannelChanged != null)
                {
                    SelectedPttChannelChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Takes a net update: conference nets become or update channels, others are ignored.</summary>
        private void Apply(Net net)
        {
            if (net.net_type != NetType.Instant_Conference)
            {
                return;
            }
            Channel channel = Items.FirstOrDefault(x => x.Id == net.net_id);
            bool added = channel == null;
            if (added)
            {
                channel = new Channel(m_assets) { Id = net.net_id };
            }
            channel.Name = net.name;
            channel.Enabled = net.net_enabled;
            channel.IsPrivate = net.is_private;
            channel.NetOwnerId = net.net_owner_id;

            var ids = net.net_members.Select(x => x.CPPID).ToList();
            foreach (var gone in channel.Members.Where(x => !ids.Contains(x.NetMemberId.CPPID)).ToArray())
            {
                channel.Members.Remove(gone);
            }
            foreach (uint id in ids.Where(x => !channel.Members.Any(m => m.NetMemberId.CPPID == x)))
            {
                channel.Members.Add(new ChannelMember(channel, new AssetID(id), m_assets));
            }

            if (added)
            {
                Items.Add(channel);
                if (m_selectedPttChannel == null && channel.Id == m_prefs.Preferences.ptt_selected_channel_id)
                {
                    m_selectedPttChannel = channel;
                }
            }
            else if (Modified != null)
            {
                Modified(this, new RepositoryEventArgs<Channel>(channel));
            }
        }

        private void Remove(uint netId)
        {
            Channel channel = Items.FirstOrDefault(x => x.Id == netId);
            if (channel == null)
            {
                return;
            }
            Items.Remove(channel);
            if (Deleted != null)
            {
                Deleted(this, new RepositoryEventArgs<Channel>(channel));
            }
        }

        private void Assets_AssetChanged(object sender, AssetsEventArgs e)
        {
            foreach (Channel channel in Items.ToArray())
            {
                foreach (ChannelMember member in channel.Members.Where(x => x.NetMemberId == e.AssetID).ToArray())
                {
                    channel.OnMemberChanged(member);
                }
            }
        }

        private static Net ToNet(Channel channel)
        {
            return new Net
            {
                net_id = channel.Id,
                name = channel.Name,
                net_type = NetType.Instant_Conference,
                net_enabled = channel.Enabled,
                is_private = channel.IsPrivate,
                net_owner_id = channel.NetOwnerId
            };
        }

        private static void Send(SwOperationType op, Net net)
        {
            MsgService.SendModuleMessage(new SwMessage { op_type = op, net = net }, RIOSConst.MODULE_SW);
        }

        private static Net WithMembers(Net net, IEnumerable<uint> assetIds)
        {
            net.net_members.AddRange(assetIds.Select(x => new NetMember { net_member_type = NetMemberType.NMT_PORT, CPPID = x }));
            return net;
        }

        public void Create(Channel channel)
        {
            Send(SwOperationType.OP_ADDNET, WithMembers(ToNet(channel), channel.Members.Select(x => x.NetMemberId.CPPID)));
        }

        public void Delete(Channel[] channels)
        {
            foreach (Channel channel in channels)
            {
                Send(SwOperationType.OP_DELNET, ToNet(channel));
            }
        }

        public void Enable(Channel[] channels)
        {
            foreach (Channel channel in channels)
            {
                Send(SwOperationType.OP_ENABLE, ToNet(channel));
            }
        }

        public void Disable(Channel[] channels)
        {
            foreach (Channel channel in channels)
            {
                Send(SwOperationType.OP_DISABLE, ToNet(channel));
            }
        }

        public void Rename(Channel channel, string name)
        {
            Net net = ToNet(channel);
            net.name = name;
            Send(SwOperationType.OP_RENAME, net);
        }

        public void AddMembers(Channel channel, uint[] assetIds)
        {
            Send(SwOperationType.OP_ADDMB, WithMembers(ToNet(channel), assetIds));
        }

        public void RemoveMembers(Channel channel, uint[] assetIds)
        {
            Send(SwOperationType.OP_DELMB, WithMembers(ToNet(channel), assetIds));
        }

        /// <summary>
        /// The temp channel carries the channel's id and this console's own asset plus the members
        /// picked for PTT; it lives only here.
        /// </summary>
        public void AddTempChannelMembers(Channel channel, uint[] assetIds)
        {
            if (channel.TempChannel == null)
            {
                channel.TempChannel = new Channel(m_assets) { Id = channel.Id, Name = channel.Name, Enabled = true };
                channel.TempChannel.Members.Add(new ChannelMember(channel.TempChannel, m_assets.MyAssetID, m_assets));
            }
            foreach (uint id in assetIds.Where(x => !channel.TempChannel.Members.Any(m => m.NetMemberId.CPPID == x)))
            {
                channel.TempChannel.Members.Add(new ChannelMember(channel.TempChannel, new AssetID(id), m_assets));
            }
            RaiseModified(channel);
        }

        public void RemoveTempChannelMembers(Channel channel, uint[] assetIds)
        {
            if (channel.TempChannel == null)
            {
                return;
            }
            foreach (var member in channel.TempChannel.Members.Where(x => assetIds.Contains(x.NetMemberId.CPPID) && x.NetMemberId != m_assets.MyAssetID).ToArray())
            {
                channel.TempChannel.Members.Remove(member);
            }
            RaiseModified(channel);
        }

        private void RaiseModified(Channel channel)
        {
            if (Modified != null)
            {
                Modified(this, new RepositoryEventArgs<Channel>(channel));
            }
        }

        /// <summary>Tells every other member that this console talks on the channel, then starts sending audio.</summary>
        public void PttDown(Channel channel)
        {
            Ptt(channel, true);
        }

        public void PttUp(Channel channel)
        {
            Ptt(channel, false);
        }

        private void Ptt(Channel channel, bool down)
        {
            if (channel == null)
            {
                return;
            }
            MsgService.SendChannelPttState(channel.Id, channel.Members.Select(x => x.NetMemberId).ToList(), down, m_assets.MyAssetID.CPPID);
            MsgService.ChannelPtt(channel.Id, down);
        }
    }
}
