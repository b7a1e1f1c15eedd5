using System;
using System.Windows;

namespace PELDATRA.Channels.ChannelEditor
{
    /// <summary>Which sites see a channel: the access mode and the authorized sites of its net.</summary>
    public partial class Window_ChannelAccessMode : Window
    {
        public Window_ChannelAccessMode()
        {
            InitializeComponent();
            mode.ItemsSource = Enum.GetValues(typeof(ChannelACLModel.ChannelAccessMode));
        }
    }
}
