/*
 * View model for the channel list window. It exposes a view of the channel repository that hides
 * private channels, the current selection, and six commands that act on that selection through the
 * repository. Each command's can-execute test reads SelectedItems, and every repository change
 * triggers a requery so buttons follow the data. Show opens nothing itself; it raises
 * ShowRequested once per selected channel for the owner to handle. The window position comes from
 * the preferences, gets defaults when unset, and is registered there so later changes mark the
 * preferences for saving.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using PELDATRA.Channels.Interfaces;
using PELDATRA.Channels.Model;
using BradaVan.Common.Visual.MVVM;
using BradaVan.RIOS.CHWCommon.Assets;
using bradavan.rios.config;


namespace PELDATRA.Channels.ChannelsEditor
{
    class ChannelsEditorVM :
        ViewModelBase,
        IDisposable
    {
        private readonly IChannelRepository m_allChannels;
        private readonly IAssetRepository m_allAssets = null;

        #region Public methods

        public event EventHandler<ChannelEventArgs> ShowRequested;

        public GUIAction AddCommand { get; private set; }
        public GUIAction DeleteCommand { get; private set; }
        public GUIAction ShowCommand { get; private set; }
        public GUIAction RenameCommand { get; private set; }
        public GUIAction EnableCommand { get; private set; }
        public GUIAction DisableCommand { get; private set; }

        public CollectionView Channels { get; private set; }

        public ObservableCollection<Channel> SelectedItems { get; private set; }

        public bradavan.rios.config.WindowLocation WinLoc { get; private set; }

        #endregion

        internal ChannelsEditorVM(
            IChannelRepository allChannels,
            IAssetRepository allAssets,
            ChannelsPreferences pref)
        {
            m_allChannels = allChannels;
            m_allAssets = allAssets;
            // Any repository change can alter Enabled flags or the channel list, and the commands'
            // can-execute tests depend on both.
            m_allChannels.Modified += m_allChannels_Modified;

            AddCommand =
                new GUIAction(
                    x => Add(),
                    "Add Channel",
                    "/Channels/Resources/images/channel_add.png");

            // Delete and Show need at least one selected channel and Rename needs exactly one.
            // Enable needs at least one disabled channel selected, and Disable at least one
            // enabled.
            DeleteCommand =
                new GUIAction(
                    x => Delete(),
                    x => SelectedItems.Count > 0,
                    "Remove",
                    "/CHWCommon;component/Resources/erase.png");

            ShowCommand =
                new GUIAction(
                    x => Show(),
                    x => SelectedItems.Count > 0,
                    "Show",
                    "/CHWCommon;component/Resources/show.png");

            EnableCommand =
                new GUIAction(
                    x => Enable(),
                    x => SelectedItems.Any(y => !y.Enabled),
                    "Enable",
                    "/CHWCommon;component/Resources/power_on.png");

            DisableCommand =
                new GUIAction(
                    x => Disable(),
                    x => SelectedItems.Any(y => y.Enabled),
                    "Disable",
                    "/CHWCommon;component/Resources/power_off.png");

            RenameCommand =
                new GUIAction(
                    x => Rename(),
                    x => SelectedItems.Count == 1,
                    "Rename",
                    "/CHWCommon;component/Resources/rename.png");

            // The can-execute lambdas above read SelectedItems only when evaluated, not when
            // built, so creating the collection after them is enough.
            SelectedItems = new ObservableCollection<Channel>();

            WinLoc = pref.Preferences.channels_editor_preferences.location;
            // Zero width and height, as in freshly built default preferences, means the location
            // was never saved. Such a window gets 300 by 200 at 10,10.
            if (WinLoc.Height == 0 && WinLoc.Width == 0)
            {
                // these are defaults
                WinLoc.Top = 10;
                WinLoc.Left = 10;
                WinLoc.Width = 300;
                WinLoc.Height = 200;
            }
            // Registering makes later changes to WinLoc mark the preferences dirty for the timed
            // save.
            pref.RegisterWindowLocation(WinLoc);

            // The view wraps the repository's Items directly, so it tracks the live collection
            // through FilterFunction.
            Channels = new ListCollectionView(m_allChannels.Items)
                           {
                               Filter = FilterFunction
                           };
        }

        private bool FilterFunction(object obj)
        {
            // The cast assumes every item in the repository collection is a Channel. Private
            // channels are hidden and all others shown.
            Channel chan = (Channel)obj;
            if (chan.IsPrivate)
            {
                return false;
            }

            return true;
        }

        #region INotifyPropertyChanged Members

        public string WindowTitle
        {
            get { return "Channels"; }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            m_allChannels.Modified -= m_allChannels_Modified;
        }

        #endregion

        private void m_allChannels_Modified(
            object sender,
            RepositoryEventArgs<Channel> e)
        {
            // Tells WPF to re-run every command's can-execute test, so buttons such as Enable and
            // Disable update.
            CommandManager.InvalidateRequerySuggested();
        }

        private void Add()
        {
            String name;
            // The prompt starts with "new channel" as its default text. A false return aborts
            // without creating anything.
            bool retVal = Io.GetStringFromUser(out name, "", "Channel Name:", string.Format("{0}", "new channel"));
            if (retVal == false) return;
            Channel chan = new Channel(m_allAssets)
                               {
                                   Name = name,
                                   Enabled = true
                               };
            // A new channel starts enabled, with one member built from the local asset Id.
            chan.Members.Add(new ChannelMember(chan, m_allAssets.MyAssetID, m_allAssets));
            m_allChannels.Create(chan);
        }

        private void Delete()
        {
            // All selected channels go to the repository in a single call.
            m_allChannels.Delete(SelectedItems.ToArray());
        }

        private void Show()
        {
            // Refresh reapplies the private-channel filter before the requests go out.
            Channels.Refresh();
            if (ShowRequested != null)
            {
                // One event is raised per selected channel. ChannelController toggles the editor
                // for each one, so a mixed selection opens some editors and closes others.
                foreach (Channel ch in SelectedItems)
                {
                    ShowRequested(this, new ChannelEventArgs(ch));
                }
            }
        }

        private void Enable()
        {
            // Only channels not yet enabled are passed. For example, selecting three channels of
            // which one is disabled sends just that one.
            m_allChannels.Enable(SelectedItems.Where(x => !x.Enabled).ToArray());
        }

        private void Disable()
        {
            m_allChannels.Disable(SelectedItems.Where(x => x.Enabled).ToArray());
        }

        private void Rename()
        {
            // Repeats the command's single-selection rule for any direct call.
            if (SelectedItems.Count != 1)
            {
                return;
            }

            Channel chan = SelectedItems[0];
            String name;
            bool retVal = Io.GetStringFromUser(out name, "", "Channel Name:", string.Format("{0}", chan.Name));
            if (retVal == false) return;  

            // The repository receives the name exactly as the user entered it.
            m_allChannels.Rename(chan, name);
        }
    }

    /// <summary>
    /// Event data naming the single channel a ShowRequested event refers to.
    /// </summary>
    public class ChannelEventArgs :
        EventArgs
    {
        public readonly Channel Channel;

        public ChannelEventArgs(Channel channel)
        {
            Channel = channel;
        }
    }
}
