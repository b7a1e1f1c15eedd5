/*
 * Code-behind for a channel editor window that forwards its key presses to outside subscribers
 * through public events and turns mouse and list actions into commands on the ChannelEditorVM held
 * in DataContext. That view model must be set before any handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Security;


namespace PELDATRA.Channels.ChannelEditor
{
    /// <summary>
    /// Interaction logic for ChannelEditorWindow.xaml
    /// </summary>
    public partial class ChannelEditorWindow : Window
    {
        public ChannelEditorWindow()
        {
            InitializeComponent();
        }

        #region Обработка Window_KeyDown и Window_KeyUp

        public delegate void DWindow_KeyDown(object sender, KeyEventArgs e);

        public delegate void DWindow_KeyUp(object sender, KeyEventArgs e);

        public event DWindow_KeyDown EWindow_KeyDown;
        public event DWindow_KeyDown EWindow_KeyUp;

        /// <summary>
        /// Passes the original sender and args on to EWindow_KeyDown; with no subscribers the key
        /// press is ignored.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (EWindow_KeyDown != null)
            {
                EWindow_KeyDown(sender, e);
            }
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (EWindow_KeyUp != null)
            {
                EWindow_KeyUp(sender, e);
            }
        }
        
        #endregion

        private ChannelEditorVM VM
        {
            // If DataContext holds another type, this cast throws when a handler runs.
            get { return (ChannelEditorVM)DataContext; }
        }

        private void PttButton_Down(object sender, MouseButtonEventArgs e)
        {
            VM.PttDownCommand.Execute(null);
        }

        private void PttButton_Up(object sender, MouseButtonEventArgs e)
        {
            VM.PttUpCommand.Execute(null);
        }

        private void Members_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing first and then re-adding every selected member keeps VM.SelectedItems an
            // exact copy of the list selection, so deselected members are dropped too.
            VM.SelectedItems.Clear();
            foreach (Model.ChannelMember m in members.SelectedItems)
            {
                VM.SelectedItems.Add(m);
            }
        }

        private void Members_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click with nothing selected sends no command.
            if (members.SelectedItem != null)
            {
                VM.ToggleAssetSelectionCommand.Execute(members.SelectedItem);
            }
        }
    }
}
