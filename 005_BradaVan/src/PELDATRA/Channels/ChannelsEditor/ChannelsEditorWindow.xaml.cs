using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PELDATRA.Channels.Model;

namespace PELDATRA.Channels.ChannelsEditor
{
    /// <summary>The channel list window; passes its key events on and keeps the view model's selection.</summary>
    public partial class ChannelsEditorWindow : Window
    {
        public ChannelsEditorWindow()
        {
            InitializeComponent();
        }

        public event KeyEventHandler EWindow_KeyDown;
        public event KeyEventHandler EWindow_KeyUp;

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

        private void Channels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var vm = (ChannelsEditorVM)DataContext;
            vm.SelectedItems.Clear();
            foreach (Channel c in channels.SelectedItems)
            {
                vm.SelectedItems.Add(c);
            }
        }
    }
}
