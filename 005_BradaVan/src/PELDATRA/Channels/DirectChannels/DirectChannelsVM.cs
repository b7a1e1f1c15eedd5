/*
 * Shows one entry per asset as a "direct channel" and lets the user push to talk to one of them at
 * a time. The view model builds a DirectChannel for each asset in the asset repository and exposes
 * it through a filtered ListCollectionView. Selecting an entry clears all other selections and
 * creates a private two-member channel in the channel repository if none exists yet. PTT down and
 * up are then routed to that channel. A transmission log entry on a private channel sent from the
 * own asset selects the other party automatically. Events subscribed in the constructor are
 * released in Dispose.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using PELDATRA.Channels.Model;
using PELDATRA.TransmissionLog;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;
using bradavan.rios.config;

namespace PELDATRA.Channels.DirectChannels
{
    public class DirectChannelsVM : ViewModelBase, IDisposable
    {
        private string m_filterString;
        private bool m_pttIsDown;
        private double m_volumeValue;
        /// <summary>
        /// Holds every entry, hidden or not. DirectChannels is only a filtered view over it, so
        /// selection and PTT search this collection, not the view.
        /// </summary>
        private readonly ObservableCollection<DirectChannel> m_allDirectChannels;
        private readonly IAssetRepository m_assetRepository;
        private readonly IChannelRepository m_channelRepository;
        private readonly ITransmissionLog m_transmissionLog;


        public DirectChannelsVM(IAssetRepository assetRepository, IChannelRepository channelRepository, ChannelsPreferences pref, ITransmissionLog transmissionLog)
        {
            m_transmissionLog = transmissionLog;
            // Both subscriptions are removed in Dispose; until then the log and the asset
            // repository hold a reference to this view model.
            m_transmissionLog.NewTransmissionLogEntry += m_transmissionLog_NewTransmissionLogEntry;

            m_assetRepository = assetRepository;
            m_assetRepository.AssetChanged += m_assetRepository_AssetChanged;

            m_channelRepository = channelRepository;

            m_filterString = "";

            // When the preferences have no section for this window, one is created with an empty
            // location and stored back into the shared preferences.
            if (pref.Preferences.direct_channels_preferences == null)
                pref.Preferences.direct_channels_preferences = new DirectChannelsPreferences() { location = new WindowLocation() };

            WinLoc = pref.Preferences.direct_channels_preferences.location;

            // Each Asset is mapped to a DirectChannel by its AssetID only, and the DirectChannel
            // is given the repository.
            m_allDirectChannels = new ObservableViewModelCollection<DirectChannel, Asset>(assetRepository.Items, asset => new DirectChannel(asset.AssetID, m_assetRepository));
            // The filter runs again only when Refresh is called, which happens after a filter
            // change, a matching log entry or an activity state change.
            DirectChannels = new ListCollectionView(m_allDirectChannels) {Filter = FilterMethod};


            // A width and height of zero are taken as a location that was never saved. It is
            // replaced by a 300 by 200 window at 10,10.
            if ((WinLoc.Height == 0) && (WinLoc.Width == 0))
            {
                WinLoc.Top = 10;
                WinLoc.Left = 10;
                WinLoc.Width = 300;
                WinLoc.Height = 200;
            }

            pref.RegisterWindowLocation(WinLoc);

            PttDownCommand = new GUIAction(x => PttDown());
            PttUpCommand = new GUIAction(x => PttUp());
            ToggleAssetSelectionCommand = new GUIAction(ToggleAssetSelection);
            ShowControlHeadCommand = new GUIAction(x => ShowControlHead(), x => CanShowControlHead(), "Show Control Head", "/CHWCommon;component/Resources/show.png");
        }

        public void Dispose()
        {
            m_transmissionLog.NewTransmissionLogEntry -= m_transmissionLog_NewTransmissionLogEntry;
            m_assetRepository.AssetChanged -= m_assetRepository_AssetChanged;
            m_allDirectChannels.Clear();
        }

        private void ShowControlHead()
        {
        }

        private bool CanShowControlHead()
        {
            return false;
        }

        /// <summary>
        /// Acts only when the entry's NetId is above zero, names a known private channel, and
        /// ThisPort is the own asset. For example, if the own asset transmits on a private channel
        /// to asset X, X becomes the PTT target and its LastTx is set to now.
        /// </summary>
        void m_transmissionLog_NewTransmissionLogEntry(object sender, TransmissionLogEventArgs e)
        {
            if (e.LogEntry.NetId > 0)
            {
                var lquChan = m_channelRepository.Items.FirstOrDefault(x => x.Id == e.LogEntry.NetId);
                if (lquChan != null && lquChan.IsPrivate && e.LogEntry.ThisPort == m_assetRepository.MyAssetID)
                {
                    var lquDirectChannel = this.m_allDirectChannels.FirstOrDefault(x => x.AssetId == e.LogEntry.OtherPort);
                    if (lquDirectChannel != null)
                    {
                        SelectDirectChannel(lquDirectChannel);
                        lquDirectChannel.LastTx = DateTime.Now;
                        this.DirectChannels.Refresh();
                    }
                }
            }
        }

        void m_assetRepository_AssetChanged(object sender, AssetsEventArgs e)
        {
            // Only activity state changes of listed assets trigger a refresh. BeginInvoke queues
            // it on the view's dispatcher thread without waiting for it.
            if (m_allDirectChannels.Any(x => x.AssetId == e.AssetID) && e.ChangedCIID == AssetCIID.curr_activity_state)
            {
                DirectChannels.Dispatcher.BeginInvoke(new Action(() => DirectChannels.Refresh()));
            }
        }

        public WindowLocation WinLoc { get; set; }

        public string WindowTitle
        {
            get { return "Users"; }
        }

        public ListCollectionView DirectChannels { get; private set; }

        private void ToggleAssetSelection(object parameter)
        {
            // The parameter must be a DirectChannel, or the cast throws. Toggling the selected
            // entry leaves none selected, while toggling any other selects it alone.
            var dc = (DirectChannel)parameter;
            if(dc.IsSelectedForPtt)
            {
                dc.IsSelectedForPtt = false;
                return;
            }
            SelectDirectChannel(dc);
        }

        private void SelectDirectChannel(DirectChannel dc)
        {
            // Clearing every flag first keeps at most one entry selected. PttDown and PttUp rely
            // on this, because SingleOrDefault throws when more than one matches.
            foreach (var item in m_allDirectChannels)
                item.IsSelectedForPtt = false;

            dc.IsSelectedForPtt = true;
            var lquChan = GetSelectedChannel(dc);
            if (lquChan == null)
            {
                // The new channel has the own asset as owner and as a member, plus the chosen
                // asset. GetSelectedChannel looks for a channel with exactly these two members.
                lquChan = new Channel(m_assetRepository) { Name = "PrivateChannel", Enabled = true, IsPrivate = true, NetOwnerId = m_assetRepository.MyAssetID.CPPID };
                lquChan.Members.Add(new ChannelMember(lquChan, m_assetRepository.MyAssetID, m_assetRepository));
                lquChan.Members.Add(new ChannelMember(lquChan, dc.AssetId, m_assetRepository));
                m_channelRepository.Create(lquChan);
            }
        }

        private Channel GetSelectedChannel(DirectChannel dc)
        {
            // Matches the first private channel that has both the own asset and this asset as
            // members. Any other members do not prevent a match.
            return m_channelRepository.Items.FirstOrDefault(x => x.IsPrivate && x.Members.Any(y => y.NetMemberId == m_assetRepository.MyAssetID) && x.Members.Any(y => y.NetMemberId == dc.AssetId));
        }

        /// <summary>
        /// An entry is hidden if it is named exactly "DISABLED", is not in use, is not
        /// multi-channel capable, or has a PortIndex of 1000 or more. Otherwise its name is matched
        /// case-insensitively against the filter. An empty filter keeps every entry that passes
        /// these checks, because Contains("") is true. The filter "ab" keeps "Cabin".
        /// </summary>
        private bool FilterMethod(object o)
        {
            var directChannel = o as DirectChannel;
            if (directChannel == null)
                return false;

            if (directChannel.Name == "DISABLED")
                return false;

            if (!directChannel.InUse)
                return false;

            if (!directChannel.MultiChannelCapable)
                return false;

            if (directChannel.PortIndex >= 1000)
                return false;

            return directChannel.Name.ToUpper().Contains(m_filterString.ToUpper());
        }

        public string FilterString
        {
            get { return m_filterString; }
            // Refresh makes the view apply the new filter text at once.
            set { ChangeAndNotify(ref m_filterString, value, () => FilterString); DirectChannels.Refresh(); }
        }

        public bool PttIsDown
        {
            get { return m_pttIsDown; }
            set { ChangeAndNotify(ref m_pttIsDown, value, () => PttIsDown); }
        }

        private void PttDown()
        {
            // PttIsDown becomes true only when a selected entry and its private channel both
            // exist. Otherwise nothing is sent.
            var directChannel = m_allDirectChannels.SingleOrDefault(x => x.IsSelectedForPtt);
            if (directChannel != null)
            {
                var myChannel = GetSelectedChannel(directChannel);
                if (myChannel != null)
                {
                    m_channelRepository.PttDown(myChannel);
                    PttIsDown = true;
                }
            }
        }

        private void PttUp()
        {
            // The flag is cleared before the lookup, so the PTT state is released even when no
            // channel is found.
            PttIsDown = false;
            var directChannel = m_allDirectChannels.SingleOrDefault(x => x.IsSelectedForPtt);
            if (directChannel != null)
            {
                var myChannel = GetSelectedChannel(directChannel);
                if (myChannel != null)
                {
                    m_channelRepository.PttUp(myChannel);
                }
            }
        }

        public double VolumeValue
        {
            get { return m_volumeValue; }
            set { ChangeAndNotify(ref m_volumeValue, value, () => VolumeValue); }
        }

        public GUIAction PttDownCommand { get; private set; }
        public GUIAction PttUpCommand { get; private set; }
        public GUIAction ToggleAssetSelectionCommand { get; private set; }
        public GUIAction ShowControlHeadCommand { get; private set; }
    }
}
