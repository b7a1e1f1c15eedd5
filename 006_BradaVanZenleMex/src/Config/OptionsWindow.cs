using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BradaVan.ZenleMex.Config
{
    /// <summary>A dialog of labelled fields; OK writes every field back and closes with true.</summary>
    public class OptionsWindow : Window
    {
        private readonly StackPanel _fields = new StackPanel { Margin = new Thickness(8) };
        private readonly List<Action> _apply = new List<Action>();

        public OptionsWindow(string title)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            var ok = new Button { Content = "OK", IsDefault = true, Width = 70, Margin = new Thickness(4) };
            ok.Click += (s, e) => { _apply.ForEach(a => a()); DialogResult = true; };
            var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 70, Margin = new Thickness(4) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(_fields);
            Content = root;
        }

        private void Row(string label, UIElement editor)
        {
            var row = new DockPanel { Margin = new Thickness(0, 2, 0, 2) };
            row.Children.Add(new Label { Content = label, Width = 160 });
            row.Children.Add(editor);
            _fields.Children.Add(row);
        }

        protected void AddText(string label, string value, Action<string> set)
        {
            var box = new TextBox { Text = value ?? "", Width = 260 };
            Row(label, box);
            _apply.Add(() => set(box.Text.Trim()));
        }

        protected void AddNumber(string label, double value, Action<double> set)
        {
            AddText(label, value.ToString(CultureInfo.InvariantCulture), s => { if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) set(d); });
        }

        protected void AddCheck(string label, bool value, Action<bool> set)
        {
            var box = new CheckBox { IsChecked = value, VerticalAlignment = VerticalAlignment.Center };
            Row(label, box);
            _apply.Add(() => set(box.IsChecked == true));
        }

        protected void AddChoice(string label, IEnumerable<string> values, string value, Action<string> set)
        {
            var box = new ComboBox { ItemsSource = values.ToList(), SelectedItem = value, Width = 260 };
            Row(label, box);
            _apply.Add(() => { if (box.SelectedItem != null) set((string)box.SelectedItem); });
        }

        protected void AddChoice<T>(string label, T value, Action<T> set) where T : struct
        {
            AddChoice(label, Enum.GetNames(typeof(T)), value.ToString(), s => set((T)Enum.Parse(typeof(T), s)));
        }
    }
}
