using System.Windows;
using System.Windows.Controls;

namespace BradaVan.Common.Visual
{
	public static class SyMessageBoxNew
	{
		public static void ShowError(string message)
		{
			MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
		}

		/// <summary>
		/// Shows the message with one button per label and returns the index of the button
		/// pressed, or cancelIndex when the window is closed without one. The named icon is not
		/// drawn.
		/// </summary>
		public static int Show(string message, string caption, string icon, int cancelIndex, string[] buttons)
		{
			int result = cancelIndex;
			var window = new Window
			{
				Title = caption,
				SizeToContent = SizeToContent.WidthAndHeight,
				ResizeMode = ResizeMode.NoResize,
				WindowStartupLocation = WindowStartupLocation.CenterScreen,
			};
			var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
			for (int i = 0; i < buttons.Length; i++)
			{
				int index = i;
				var button = new Button { Content = buttons[i], MinWidth = 75, Margin = new Thickness(4), IsCancel = i == cancelIndex };
				button.Click += (s, e) =>
				{
					result = index;
					window.Close();
				};
				buttonPanel.Children.Add(button);
			}
			var panel = new StackPanel { Margin = new Thickness(10) };
			panel.Children.Add(new TextBlock
			{
				Text = message,
				TextWrapping = TextWrapping.Wrap,
				MaxWidth = 500,
				Margin = new Thickness(4),
			});
			panel.Children.Add(buttonPanel);
			window.Content = panel;
			window.ShowDialog();
			return result;
		}
	}
}
