using System;
using System.ComponentModel;
using BradaVan.RIOS.CHWCommon.Assets;
using PELDATRA.Channels.Model;
using PELDATRA.ControlHeads;

namespace PELDATRA.Channels.ChannelEditor
{
    /// <summary>
    /// One open channel editor: its view model and window. Closing is raised when the user closes
    /// the window; Dispose closes it from the owner's side.
    /// </summary>
    public class ChannelEditorController : IDisposable
    {
        private readonly ChannelEditorVM m_vm;
        private readonly ChannelEditorWindow m_window;
        private bool m_windowClosing;

        public event EventHandler Closing;

        public ChannelEditorController(
            IChannelRepository channelRepository,
            IAssetRepository assetRepository,
            Channel channel,
            ChannelsPreferences prefs,
            ControlHeadController controlHeadController)
        {
            Channel = channel;
            m_vm = new ChannelEditorVM(channelRepository, assetRepository, channel, assetRepository.MyAssetID, prefs, controlHeadController);
            m_window = new ChannelEditorWindow { DataContext = m_vm };
            m_window.Closing += Window_Closing;
            m_window.Show();
        }

        public Channel Channel { get; private set; }

        public bool ShuttingDown
        {
            get { return m_vm.ShuttingDown; }
            set { m_vm.ShuttingDown = value; }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            m_windowClosing = true;
            if (Closing != null)
            {
                Closing(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            m_window.Closing -= Window_Closing;
            // A window cannot be closed again from inside its own Closing event.
            if (!m_windowClosing)
            {
                m_window.Close();
            }
            m_vm.Dispose();
        }
    }
}
