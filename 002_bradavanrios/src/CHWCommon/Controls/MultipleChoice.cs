using System;
using System.Windows.Controls;

namespace BradaVan.RIOS.CHWCommon.Controls
{
    /// <summary>A value between a left and a right arrow button (e.g. channel down/up).</summary>
    public class MultipleChoice : UserControl
    {
        readonly TextBlock m_text = new TextBlock { VerticalAlignment = System.Windows.VerticalAlignment.Center, Margin = new System.Windows.Thickness(4, 0, 4, 0) };

        public event EventHandler LeftClick;
        public event EventHandler RightClick;

        public MultipleChoice()
        {
            Button left = new Button { Content = "<" };
            Button right = new Button { Content = ">" };
            left.Click += (s, e) => LeftClick?.Invoke(this, EventArgs.Empty);
            right.Click += (s, e) => RightClick?.Invoke(this, EventArgs.Empty);
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(left);
            panel.Children.Add(m_text);
            panel.Children.Add(right);
            Content = panel;
        }

        public string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }
    }
}
