using System.Windows;
using System.Windows.Controls;

namespace PELDATRA.Channels.Interfaces
{
    /// <summary>Asks the user for text in a small modal window.</summary>
    public static class Io
    {
        /// <summary>False when the user cancels; value is then the default text.</summary>
        public static bool GetStringFromUser(out string value, string title, string prompt, string defaultValue)
        {
            var box = new TextBox { Text = defaultValue, Margin = new Thickness(4) };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 70, Margin = new Thickness(4) };
            var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 70, Margin = new Thickness(4) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = prompt, Margin = new Thickness(4) });
            panel.Children.Add(box);
            panel.Children.Add(buttons);
            var win = new Window { Title = title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight, MinWidth = 250, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            ok.Click += (s, e) => win.DialogResult = true;
            box.SelectAll();
            box.Focus();
            bool result = win.ShowDialog() == true;
            value = result ? box.Text : defaultValue;
            return result;
        }
    }
}
