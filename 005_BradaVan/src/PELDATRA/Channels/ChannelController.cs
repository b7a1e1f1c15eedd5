/*
 * Opens and coordinates the channel windows. It builds the channel list editor and the
 * direct-channels window, shows both, and passes key presses from either window out through its
 * own KeyDown and KeyUp events. It keeps one ChannelEditorController per channel Id in a
 * dictionary. At start-up it opens an editor for each channel whose saved preference marks it
 * visible. After that it opens or closes an editor each time the list editor asks to show a
 * channel. An editor leaves the dictionary when it closes itself, when its channel is deleted from
 * the repository, or when this controller is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDATRA.Channels.ChannelEditor;
using PELDATRA.Channels.ChannelsEditor;
using PELDATRA.Channels.DirectChannels;
using PELDATRA.Channels.Model;
using PELDATRA.ControlHeads;
using PELDATRA.TransmissionLog;
using BradaVan.RIOS.CHWCommon;
using System.Windows;
using System.Windows.Input;
using BradaVan.RIOS.CHWCommon.Assets;


namespace PELDATRA.Channels
{
    public class ChannelController :
        IDisposable
    {
        private readonly ChannelsEditorVM m_channelsEditorVM;
        private readonly ChannelsEditorWindow m_channelsEditorWindow;
        private readonly DirectChannelsVM m_directChannelsVM;
        private readonly DirectChannelsWindow m_directChannelsWindow;

        /// <summary>
        /// Open per-channel editors keyed by channel Id. Callers check for an existing entry before
        /// opening, because Dictionary.Add in OpenChannelEditor throws on a repeated key.
        /// </summary>
        private readonly Dictionary<uint, ChannelEditorController>
            m_channelEditors;

        private readonly IChannelRepository m_channelRepository;
        private readonly IAssetRepository m_assetRepository;
        private readonly ChannelsPreferences m_pref;
        private readonly ControlHeadController m_controlHeadController;
        public delegate void DWindow_KeyDown(object sender, KeyEventArgs e);
        public delegate void DWindow_KeyUp(object sender, KeyEventArgs e);
        /// <summary>
        /// Raised with the original sender and arguments when either window reports a key, so one
        /// subscriber hears both windows.
        /// </summary>
        public event DWindow_KeyDown EWindow_KeyDown;
        public event DWindow_KeyDown EWindow_KeyUp;
        public ChannelController(
            IChannelRepository channelRepository,
            IAssetRepository assetRepository,
            ChannelsPreferences pref,
            ControlHeadController controlHeadController, ITransmissionLog transmissionLog)
        {
            m_controlHeadController = controlHeadController;
            m_channelRepository = channelRepository;
            m_assetRepository = assetRepository;

            // Subscribed before any editor exists, so deleting a channel closes its open editor.
            // Dispose detaches this handler again.
            m_channelRepository.Deleted += m_channelRepository_Deleted;

            m_pref = pref;
            m_channelEditors = new Dictionary<uint, ChannelEditorController>();

            m_channelsEditorVM = new ChannelsEditorVM(
                channelRepository,
                assetRepository,
                pref);

            m_channelsEditorVM.ShowRequested += m_channelsEditorVM_ShowRequested;

            m_channelsEditorWindow =
            new ChannelsEditorWindow
            {
                DataContext = m_channelsEditorVM
            };

            m_channelsEditorWindow.EWindow_KeyDown += M_channelsEditorWindow_EWindow_KeyDown;
            m_channelsEditorWindow.EWindow_KeyUp += M_channelsEditorWindow_EWindow_KeyUp;
            m_channelsEditorWindow.Show();

            m_directChannelsVM = new DirectChannelsVM(
                   assetRepository,
                   channelRepository,
                   pref,
                   transmissionLog);

            m_directChannelsWindow =
                new DirectChannelsWindow
                {
                    DataContext = m_directChannelsVM
                };

            // Both windows share the same two forwarding handlers, so subscribers can tell the
            // windows apart only by sender.
            m_directChannelsWindow.EWindow_KeyDown += M_channelsEditorWindow_EWindow_KeyDown;
            m_directChannelsWindow.EWindow_KeyUp += M_channelsEditorWindow_EWindow_KeyUp;
            m_directChannelsWindow.Show();

            // could put this in a thread,
            //but really no reason to...
            foreach (Channel channel in channelRepository.Items)
            {
                // FirstOrDefault yields null when the channel has no preference entry, and then no
                // editor opens for it.
                bradavan.rios.config.ChannelEditorPreferences pr = pref.Preferences.channel_editor_preferences.FirstOrDefault(x => x.channel_id == channel.Id);
                if (pr != null && pr.visible)
                {
                    OpenChannelEditor(channel);
                }
            }

            uint pttChannelId = pref.Preferences.ptt_selected_channel_id;
            // A stored Id of 0 counts as no selection, so the foot pedal channel is left
            // unchanged.
            if (pttChannelId != 0)
            {
                MsgService.SetFootPedalChannel(pttChannelId);
            }
        }

        private void M_channelsEditorWindow_EWindow_KeyUp(object sender, KeyEventArgs e)
        {
            // The null check skips raising the event when nothing is subscribed, since invoking a
            // null delegate would throw.
            if (this.EWindow_KeyUp != null)
                this.EWindow_KeyUp(sender, e);
        }

        private void M_channelsEditorWindow_EWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.EWindow_KeyDown != null)
                this.EWindow_KeyDown(sender, e);
        }

        private void m_channelRepository_Deleted(
            object sender,
            RepositoryEventArgs<Channel> e)
        {
            ChannelEditorController cec;
            // Deleting a channel that has no open editor does nothing here.
            if (m_channelEditors.TryGetValue(e.Item.Id, out cec))
            {
                CloseChannelEditor(cec);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            m_channelRepository.Deleted -= m_channelRepository_Deleted;

            m_channelsEditorWindow.Close();
            m_channelsEditorVM.ShowRequested -= m_channelsEditorVM_ShowRequested;
            m_channelsEditorVM.Dispose();

            m_directChannelsWindow.Close();
            m_directChannelsVM.Dispose();

            // ToArray takes a snapshot first, because CloseChannelEditor removes entries and
            // removing from a Dictionary while enumerating it throws.
            foreach (var cec in m_channelEditors.Values.ToArray())
            {
                cec.ShuttingDown = true;
                CloseChannelEditor(cec);
            }
        }

        #endregion

        private void OpenChannelEditor(Channel channel)
        { 
            ChannelEditorController cec =
                new ChannelEditorController(
                    m_channelRepository,
                    m_assetRepository,
                    channel,
                    m_pref,
                    m_controlHeadController);
            cec.Closing += cec_Closing;
            m_channelEditors.Add(channel.Id, cec);
        }

        private void CloseChannelEditor(ChannelEditorController cec)
        {
            // Detaching first means a Closing event raised while the editor disposes does not call
            // back into this method for the same editor.
            cec.Closing -= cec_Closing;
            cec.Dispose();
            // The entry is removed by cec.Channel.Id, the same key OpenChannelEditor used to add
            // it.
            m_channelEditors.Remove(cec.Channel.Id);
        }

        private void m_channelsEditorVM_ShowRequested(
            object sender,
            ChannelEventArgs e)
        {
            ChannelEditorController cec;
            // Works as a toggle: pressing Show twice for one channel opens its editor, then closes
            // it.
            if (m_channelEditors.TryGetValue(e.Channel.Id, out cec))
            {
                CloseChannelEditor(cec);
            }
            else
            {
                OpenChannelEditor(e.Channel);
            }

        }

        private void cec_Closing(object sender, EventArgs e)
        {
            // The sender is cast to ChannelEditorController, which matches the only objects
            // subscribed to this handler in OpenChannelEditor.
            CloseChannelEditor((ChannelEditorController)sender);
        }

        public void ShowWindows()
        {
        }
    }
}
