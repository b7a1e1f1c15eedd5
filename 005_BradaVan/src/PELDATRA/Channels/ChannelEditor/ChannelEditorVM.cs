/*
 * View model for an editor window of one channel: it lists the channel's members, adds and removes
 * them, and handles push-to-talk, monitoring, temporary PTT members, control heads and the
 * multi-site access mode window. The constructor finds or creates this channel's entry in the
 * shared preferences, marks it visible and restores the window location and volume. It also
 * subscribes to repository and channel events and builds the commands. Changes go to the channel
 * repository, and the view refreshes when the repository and channel raise their events. Dispose
 * must run when the window closes: it marks the entry hidden, unless shutting down, and unhooks
 * the repository and member-changed handlers.
 */
namespace PELDATRA.Channels.ChannelEditor {
    using System.Collections.Generic;
    using System.Windows.Data;
    using System.Windows;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using BradaVan.Common.Visual.MVVM;
    using BradaVan.RIOS.CHWCommon;
    using BradaVan.RIOS.CHWCommon.Assets;
    using BradaVan.RIOS.CHWCommon.Dialogs;
    using PELDATRA.Channels.Model;
    using bradavan.rios.config;
    using BradaVan.RIOS.CHWCommon.Nets;
    using BradaVan.RIOS.CHWCommon.Sites;

    public class ChannelEditorVM : ViewModelBase, IDisposable {
        /// <summary>
        /// Non-null while the access mode window is open; ShowAccessMode uses it to refuse a second
        /// window.
        /// </summary>
        Window_ChannelAccessMode winACL;
        ChannelACLModel ChannelACL;
        bool m_pttIsDown;
        string m_filterString;
        double m_volumeValue;

        /// <summary>
        /// The local user's own asset; it decides MonitoringEnabled and is hidden from the member
        /// list by FilterMethod.
        /// </summary>
        readonly AssetID m_myAssetId;
        readonly IChannelRepository m_channelRepository;
        readonly IAssetRepository m_assetRepository;

        readonly ChannelsPreferences m_prefs;
        /// <summary>
        /// This channel's entry inside m_prefs; edits to it are persisted only through m_prefs.Save
        /// or MarkDirty.
        /// </summary>
        readonly ChannelEditorPreferences m_myPrefs;
        readonly PELDATRA.ControlHeads.ControlHeadController m_controlHeadController;

        /// <summary>
        /// At most one picker window is kept; Add closes the previous one before opening another.
        /// </summary>
        AssetListPickerView m_assetListPickerView;

        /// <summary>
        /// The channel used during the duration of a PTT
        /// </summary>
        Channel m_currentPttChannel;

        public ChannelEditorVM(IChannelRepository channelRepository, IAssetRepository assetRepository, Channel channel, AssetID myAssetId, ChannelsPreferences prefs, PELDATRA.ControlHeads.ControlHeadController controlHeadController) {
            m_controlHeadController = controlHeadController;
            m_channelRepository = channelRepository;
            m_assetRepository = assetRepository;
            m_myAssetId = myAssetId;
            this.m_filterString = "";

            m_prefs = prefs;
            // FirstOrDefault yields null when this channel has no saved entry yet, which the next
            // block handles.
            m_myPrefs = prefs.Preferences.channel_editor_preferences.FirstOrDefault(x => x.channel_id == channel.Id);
            if (m_myPrefs == null) {
                m_myPrefs = new ChannelEditorPreferences() {
                    location = new WindowLocation(),
                    channel_id = channel.Id,
                    volume = 1.0,
                };
                // Added to the shared list so that later saves include the new entry.
                prefs.Preferences.channel_editor_preferences.Add(m_myPrefs);
            }
            // Saves only when the flag actually changes; Dispose clears it again.
            if (!m_myPrefs.visible) {
                m_myPrefs.visible = true;
                m_prefs.Save();
            }

            this.Channel = channel;
            channelRepository.SelectedPttChannelChanged += channelRepository_SelectedPttChannelChanged;
            // The view shows channel.Members through FilterMethod; FilterString refreshes it when
            // the filter text changes.
            this.ChannelMembers = new ListCollectionView(channel.Members) { Filter = this.FilterMethod };
            // MonitoringEnabled is computed from Members, so any membership change must re-notify
            // it.
            channel.Members.CollectionChanged += (s, e) => {
                this.OnPropertyChanged("MonitoringEnabled");
            };

            AddCommand = new GUIAction(x => {
                this.Add();
            }, "Add Members", "/CHWCommon;component/Resources/group_add.png");
            // Delete, AddTempChannelMembers and RemoveTempChannelMembers are enabled only while at
            // least one member is selected.
            DeleteCommand = new GUIAction(x => {
                this.Delete();
            }, x => this.SelectedItems.Count > 0, "Remove Members", "/CHWCommon;component/Resources/erase.png");
            PttDownCommand = new GUIAction(x => this.PttDown());
            PttUpCommand = new GUIAction(x => this.PttUp());

            PttSelectedCommand = new GUIAction(x => this.PttSelected());
            ToggleMonitoringCommand = new GUIAction(x => this.ToggleMonitoring());
            ToggleAssetSelectionCommand = new GUIAction(this.ToggleAssetSelection);

            AddTempChannelMembersCommand = new GUIAction(x => {
                this.AddTempChannelMembers();
            }, x => this.SelectedItems.Count > 0, "Select for PTT", "/CHWCommon;component/Resources/erase.png");

            RemoveTempChannelMembersCommand = new GUIAction(x => {
                this.RemoveTempChannelMembers();
            }, x => this.SelectedItems.Count > 0, "Deselect for PTT", "/CHWCommon;component/Resources/erase.png");

            ShowControlHeadCommand = new GUIAction(x => {
                this.ShowControlHead();
            }, x => this.CanShowControlHead(), "Show Control Head", "/CHWCommon;component/Resources/show.png");

            ShowAccessModeCommand = new GUIAction(x => {  // will onlybe enabled for a gold stack anytime we show the editor
                this.ShowAccessMode();
            }, x => this.CanModifyACL(), "Multi-Site Access Mode", "/CHWCommon;component/Resources/global22by22.png");

            SelectedItems = new ObservableCollection<ChannelMember>();

            this.WinLoc = m_myPrefs.location;
            // A zero width and height means no location was saved, so a 400 by 500 window at (300,
            // 300) is used.
            if (WinLoc.Height == 0 && WinLoc.Width == 0) {
                WinLoc.Top = 300;
                WinLoc.Left = 300;
                WinLoc.Width = 400;
                WinLoc.Height = 500;
            }
            prefs.RegisterWindowLocation(WinLoc);
            // Set through the property, not the field, so a saved volume that differs from the
            // field's initial 0 is also stored back and sent to the net via MsgService.
            VolumeValue = m_myPrefs.volume;
            Channel.ChannelMemberChanged += this.Channel_ChannelMemberChanged;

            Channel.PropertyChanged += (s, e) => {
                if (e.PropertyName == "Name") {
                    OnPropertyChanged("WindowTitle");
                }
            };
        }

        /// <summary>
        /// Also sets the command's visibility as a side effect, so the same check that enables the
        /// command hides it. Example: Channel.Id 0x00030007 gives site 3, so this returns true only
        /// when the logon site ID is 3.
        /// </summary>
        private bool CanModifyACL() {
            int netSiteId = (((int)Channel.Id) >> 16) & 0xFFFF; // Net Id is a 32 bit number. 16 MSB represent the Net Site ID and 16 LSB represents Net Number 
            bool b = AllSites.LogonSiteID == netSiteId;                     // only Gold Stack can access multiple site audio channels
            ShowAccessModeCommand.Visibility = (b == true) ? Visibility.Visible : Visibility.Collapsed;
            return b;
        }

        private void ShowAccessMode() {
            if (this.winACL != null) {
                return;
            }

            // If no net is found for the channel, net stays null and no window opens.
            bradavan.rios.sw.Net net;
            AllNets.TryGetNet(this.Channel.Id, out net);

            if (net != null) {
                List<RIOSLiteSite> liteSites = new List<RIOSLiteSite>();
                foreach (Site site in AllSites.Sites) {
                    liteSites.Add(site.ToPB());
                }

                ChannelACL = new ChannelACLModel(net, liteSites);
                ChannelACL.OnFinishEditNetACL += ChannelACL_OnFinishEditNetACL;

                winACL = new Window_ChannelAccessMode();
                winACL.DataContext = ChannelACL;

                // The access window opens at the editor's top-left corner.
                winACL.Left = WinLoc.Left;
                winACL.Top = WinLoc.Top;
                // Clearing winACL on close lets the window be opened again.
                winACL.Closed += WinACL_Closed;
                winACL.Show();
            }
        }

        private void WinACL_Closed(object sender, EventArgs e) {
            winACL = null;
        }

        /// <summary>
        /// Changes are applied only when applyChanges is true, but the window is closed either way.
        /// </summary>
        private void ChannelACL_OnFinishEditNetACL(bradavan.rios.sw.Net net, bool applyChanges) {
            if (applyChanges) {
                AllNets.SetNetACL(net);
            }

            if (this.winACL != null) {
                this.winACL.Close();
                this.winACL = null;
            }
        }

        /// <summary>
        /// When ShuttingDown is true the visible flag is left as saved; otherwise it is cleared and
        /// saved.
        /// </summary>
        public void Dispose() {
            if (!this.ShuttingDown) {
                m_myPrefs.visible = false;
                m_prefs.Save();
            }
            m_channelRepository.SelectedPttChannelChanged -= channelRepository_SelectedPttChannelChanged;
            Channel.ChannelMemberChanged -= Channel_ChannelMemberChanged;
        }

        public GUIAction AddCommand { get; private set; }
        public GUIAction DeleteCommand { get; private set; }
        public GUIAction ShowControlHeadCommand { get; private set; }
        public GUIAction PttDownCommand { get; private set; }
        public GUIAction PttUpCommand { get; private set; }
        public GUIAction AddTempChannelMembersCommand { get; private set; }
        public GUIAction RemoveTempChannelMembersCommand { get; private set; }
        public GUIAction PttSelectedCommand { get; private set; }
        public GUIAction ToggleMonitoringCommand { get; private set; }
        public GUIAction ToggleAssetSelectionCommand { get; private set; }
        public GUIAction ShowAccessModeCommand { get; private set; }

        public WindowLocation WinLoc { get; private set; }

        /// <summary>
        /// Set from outside before Dispose to decide whether the visible flag is cleared.
        /// </summary>
        public bool ShuttingDown { get; set; }

        public Channel Channel {
            get;
            private set;
        }

        public bool PttIsDown {
            get {
                return this.m_pttIsDown;
            }
            set {
                this.ChangeAndNotify(ref this.m_pttIsDown, value, () => this.PttIsDown);
            }
        }

        public string FilterString {
            get {
                return this.m_filterString;
            }
            set {
                this.ChangeAndNotify(ref this.m_filterString, value, () => this.FilterString);
                // FilterMethod reads m_filterString, so the view must be refreshed to apply the
                // new text.
                this.ChannelMembers.Refresh();
            }
        }

        public double VolumeValue {
            get {
                return this.m_volumeValue;
            }
            set {
                // The preference, dirty mark and net volume are updated only when ChangeAndNotify
                // reports a change.
                if (this.ChangeAndNotify(ref this.m_volumeValue, value, () => this.VolumeValue)) {
                    m_myPrefs.volume = value;
                    m_prefs.MarkDirty();
                    MsgService.SetNetVolume(Channel.Id, this.m_volumeValue);
                }
            }
        }

        public bool MyAssetIsReceiving  {
            get { return false;  }
        }

        #region UI properties

        public string WindowTitle {
            get {
                return Channel.Name;
            }
        }

        #endregion

        public ListCollectionView ChannelMembers { get; private set; }

        public ObservableCollection<ChannelMember> SelectedItems { get; private set; }

        /// <summary>
        /// True when the own asset is a member. Enabling adds it unless the channel is private.
        /// Disabling is ignored when the own asset is the only member, so the channel is not
        /// emptied. Otherwise the removal is requested.
        /// </summary>
        public bool MonitoringEnabled {
            get {
                return this.Channel.Members.Any(x => x.NetMemberId == m_myAssetId);
            }
            set {
                if (value) {
                    if (!this.Channel.IsPrivate) {
                        m_channelRepository.AddMembers(this.Channel, new uint[] { m_myAssetId.CPPID });
                    }
                } else if (this.Channel.Members.Count == 1 &&
                          this.Channel.Members[0].NetMemberId == m_myAssetId) {
                    return;
                } else {
                    m_channelRepository.RemoveMembers(this.Channel, new uint[] { m_myAssetId.CPPID });
                }
            }
        }

        public bool ChannelSelectedAsPtt {
            get { return m_channelRepository.SelectedPttChannel == this.Channel; }
        }

        /// <summary>
        /// The own asset is added first, as monitoring, so it belongs to the channel it talks on.
        /// The temporary channel replaces the main one only when it has more than one member. The
        /// chosen channel is stored so PttUp releases the same one even if temporary membership
        /// changes during the transmission.
        /// </summary>
        private void PttDown() {
            PttIsDown = true;
            if (!MonitoringEnabled) {
                MonitoringEnabled = true;
            }
            m_currentPttChannel = this.Channel;
            if (this.Channel.TempChannel != null && this.Channel.TempChannel.Members.Count > 1) {
                m_currentPttChannel = this.Channel.TempChannel;
            }
            m_channelRepository.PttDown(m_currentPttChannel);
        }

        private void PttUp() {
            PttIsDown = false;
            m_channelRepository.PttUp(m_currentPttChannel);
        }

        private void Add() {
            // Picker filter: land mobile assets are always offered; any other asset is hidden if
            // it is already a member of another channel in the repository. The concatenation
            // gathers the members of every other channel into one array.
            var vm = new AssetListPickerVM(AssetPickerOptions.RemoveDefault, asset => {
                if (asset.Capabilities.HasFlag(AssetCapability.LandMobile)) {
                    return true;
                }

                var activeNetMembers = new ChannelMember[0];
                activeNetMembers = m_channelRepository.Items
                    .Where(x => x.Id != Channel.Id)
                    .Aggregate(activeNetMembers, (current, channel) => current.Concat(channel.Members).ToArray());
                if (activeNetMembers.Select(x => x.NetMemberId).Contains(asset.AssetID)) {
                    return false;
                }

                return true;
            }, m_assetRepository);
            // The picker's filter does not exclude this channel's own members, so duplicates are
            // caught here.
            vm.AssetPicked += (s2, o2) => {
                if (this.Channel.Members.Any(x => x.NetMemberId == o2.SelectedAsset.AssetID)) {
                    // ignore attempt to add duplicate members
                    return;
                }
                m_channelRepository.AddMembers(this.Channel, new[] { o2.SelectedAsset.AssetID.CPPID });
            };
            if (m_assetListPickerView != null) {
                m_assetListPickerView.Close();
                m_assetListPickerView = null;
            }
            m_assetListPickerView = new AssetListPickerView { DataContext = vm };
            m_assetListPickerView.Closing += (s3, o3) => {
                m_assetListPickerView = null;
            };
            // The picker opens next to the editor's right edge, aligned with its top.
            m_assetListPickerView.Left = this.WinLoc.Left + this.WinLoc.Width;
            m_assetListPickerView.Top = this.WinLoc.Top;
            m_assetListPickerView.Show();
        }

        private void Delete() {
            if (this.SelectedItems.Count > 0) {
                // When every member is selected, monitoring is enabled first, so the own asset is
                // added (on a non-private channel) and the channel keeps a member after the
                // removal.
                if (this.Channel.Members.All(x => SelectedItems.Contains(x))) {
                    this.MonitoringEnabled = true;
                }
                m_channelRepository.RemoveMembers(
                    this.Channel,
                    SelectedItems.Select(x => x.NetMemberId.CPPID).ToArray());
            }
        }

        private void ShowControlHead() {
            foreach (var ch in this.SelectedItems) {
                m_controlHeadController.ShowControlHead(ch.NetMemberId, ch.Name, 0);
            }
        }

        /// <summary>
        /// An empty or missing selection gives false, and every selected member must have a control
        /// head.
        /// </summary>
        private bool CanShowControlHead() {
            if(SelectedItems == null || SelectedItems.Count == 0) {
                return false;
            }
            return SelectedItems.All(x => m_controlHeadController.HasControlHead(x.NetMemberId));
        }

        private void AddTempChannelMembers() {
            if (this.SelectedItems.Count > 0) {
                m_channelRepository.AddTempChannelMembers(
                    this.Channel,
                    SelectedItems.Select(x => x.NetMemberId.CPPID).ToArray());
            }
        }

        private void RemoveTempChannelMembers() {
            if (this.SelectedItems.Count > 0) {
                m_channelRepository.RemoveTempChannelMembers(
                    this.Channel,
                    SelectedItems.Select(x => x.NetMemberId.CPPID).ToArray());
            }
        }

        private void PttSelected() {
            m_channelRepository.SelectedPttChannel = this.Channel;
        }

        private void ToggleMonitoring() {
            MonitoringEnabled = !MonitoringEnabled;
        }

        /// <summary>
        /// The clicked member is added to the current selection, but only the clicked member
        /// decides the action. If it is not in the temporary channel, or none exists, all of them
        /// are added; otherwise all are removed. Example: selection {A, B} and clicked C not in the
        /// temporary channel adds A, B and C.
        /// </summary>
        private void ToggleAssetSelection(object parameter) {
            var member = (ChannelMember)parameter;
            var selectedMembers = SelectedItems.Select(x => x.NetMemberId).ToList();
            if (!selectedMembers.Contains(member.NetMemberId)) {
                selectedMembers.Add(member.NetMemberId);
            }

            if (this.Channel.TempChannel == null ||
                !this.Channel.TempChannel.Members.Select(x => x.NetMemberId).Contains(member.NetMemberId)) {
                m_channelRepository.AddTempChannelMembers(this.Channel, selectedMembers.Select(x => x.CPPID).ToArray());
            } else {
                m_channelRepository.RemoveTempChannelMembers(this.Channel, selectedMembers.Select(x => x.CPPID).ToArray());
            }
        }

        /// <summary>
        /// Hides non-members and the own asset, then matches the name case-insensitively by
        /// upper-casing both sides; an empty filter matches every name.
        /// </summary>
        private bool FilterMethod(object obj) {
            var channelMember = obj as ChannelMember;
            if (channelMember == null) {
                return false;
            }
            if (channelMember.NetMemberId == m_myAssetId) {
                return false;
            }
            return channelMember.Name.ToUpper().Contains(this.m_filterString.ToUpper());
        }

        private void channelRepository_SelectedPttChannelChanged(object sender, EventArgs e) {
            OnPropertyChanged("ChannelSelectedAsPtt");
        }

        /// <summary>
        /// An edit-and-commit cycle on the changed member makes the ListCollectionView re-apply its
        /// filter to that item, so a renamed member is shown or hidden at once.
        /// </summary>
        private void Channel_ChannelMemberChanged(object sender, EventArgs e) {
            // commit transaction
            this.ChannelMembers.EditItem(sender);
            this.ChannelMembers.CommitEdit();
        }
    }
}
