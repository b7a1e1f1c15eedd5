using System.Windows;
using System.Windows.Input;

namespace PELDATRA.Channels.DirectChannels
{
    /// <summary>The users window: one row per user to call directly, with its own PTT button.</summary>
    public partial class DirectChannelsWindow : Window
    {
        public DirectChannelsWindow()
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

        private void PttButton_Down(object sender, MouseButtonEventArgs e)
        {
            ((DirectChannelsVM)DataContext).PttDownCommand.Execute(null);
        }

        private void PttButton_Up(object sender, MouseButtonEventArgs e)
        {
            ((DirectChannelsVM)DataContext).PttUpCommand.Execute(null);
        }
    }
}
