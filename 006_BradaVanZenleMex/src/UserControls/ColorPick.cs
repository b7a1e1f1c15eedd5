using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace BradaVan.ZenleMex.UserControls
{
    /// <summary>A swatch of the map palette (SyMapColors); a click picks the colour and raises ColorChanged.</summary>
    public class ColorPick : UserControl
    {
        public event EventHandler ColorChanged;

        public System.Drawing.Color ColorSelectedWinforms { get; private set; }

        /// <param name="withTransparent">Also offer "no colour" (transparent).</param>
        public ColorPick(bool withTransparent)
        {
            var panel = new WrapPanel { Width = 320 };
            foreach (System.Drawing.Color c in SyMapColors.GetColors())
                panel.Children.Add(Swatch(c));
            if (withTransparent)
                panel.Children.Add(Swatch(System.Drawing.Color.Transparent));
            Content = panel;
        }

        private Button Swatch(System.Drawing.Color c)
        {
            var b = new Button { Width = 30, Height = 30, Margin = new System.Windows.Thickness(1), Background = new SolidColorBrush(SyMapColors.GetWpfColor(c)) };
            b.Click += (s, e) =>
            {
                ColorSelectedWinforms = c;
                ColorChanged?.Invoke(this, EventArgs.Empty);
            };
            return b;
        }
    }
}
