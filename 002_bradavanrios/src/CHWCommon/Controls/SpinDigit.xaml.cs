/*
 * A digit control cycles its Value between 0 and 9. Clicking border1 steps the value up and
 * clicking border3 steps it down, and each wraps around at the ends. Every change to the Value
 * dependency property, whether from a click or from outside, goes through ValueChanged to
 * OnValueChanged, which redraws the label.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BradaVan.RIOS.CHWCommon.Controls
{
    /// <summary>
    /// Interaction logic for SpinDigit.xaml
    /// </summary>
    public partial class SpinDigit : UserControl
    {
        public SpinDigit()
        {
            InitializeComponent();

            // All three brushes use alpha 128, so each border is half transparent. Border2's
            // gradient runs the opposite way from borders 1 and 3.
            border1.Background = new LinearGradientBrush
            (   System.Windows.Media.Color.FromArgb(128, 220, 220, 240),
                System.Windows.Media.Color.FromArgb(128, 160, 160, 190), 45);
            border2.Background = new LinearGradientBrush
            (System.Windows.Media.Color.FromArgb(128, 160, 160, 190),
               System.Windows.Media.Color.FromArgb(128, 220, 220, 240), -45);
            border3.Background = new LinearGradientBrush
            (System.Windows.Media.Color.FromArgb(128, 220, 220, 240),
               System.Windows.Media.Color.FromArgb(128, 160, 160, 190), 45);
        }
        /// <summary>
        /// The default is 0, so the label changes only after Value is first set to something other
        /// than 0.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(SpinDigit), new PropertyMetadata(0, ValueChanged));

        static void ValueChanged(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            (d as SpinDigit).OnValueChanged(e);
        }
        public int Value
        {

            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }

        }
        private void OnValueChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The label is updated only here, and it shows whatever integer is stored, since
            // nothing limits Value to 0–9.
            labDigit.Content = e.NewValue.ToString();
        }

        private void border1_MouseDown(object sender, MouseButtonEventArgs e) {
            // The step wraps only at exactly 10. For example, 9 becomes 10 and then 0, while a
            // stored 12 would become 13.
            int val = Value+1;
            if(val == 10)
            {
                val = 0;
            }
            Value = val ;
        }

        private void border2_MouseDown(object sender, MouseButtonEventArgs e) {

        }

        private void border3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The step wraps only at exactly -1. For example, 0 becomes -1 and then 9.
            int val = Value - 1;
            if (val == -1)
            {
                val = 9;
            }
            Value = val;
        }
    }
}
