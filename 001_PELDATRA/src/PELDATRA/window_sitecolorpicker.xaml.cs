/*
 * Color-picker window offering a fixed set of site colors. Nine default colors live in static
 * arrays shared by every instance: one Color array and one brush array. The COL_ properties build
 * fresh brushes from the Color array. A color button's Tag gives an index, and the click handler
 * takes the matching brush from the instance's SiteColorPalette, not from the static arrays, then
 * notifies bindings of SelectedColorBrush.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using BradaVan.RIOS.CHWCommon.BSCI;

namespace PELDATRA
{
    public partial class Window_SiteColorPicker : Window, INotifyPropertyChanged
    {
        public Window_SiteColorPicker()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each window creates its own palette unless another is assigned through SCP; btn1_Click
        /// reads its brushes from here.
        /// </summary>
        private SiteColorPalette mSCP = new SiteColorPalette();
        public SiteColorPalette SCP
        {
            get { return mSCP; }
            set { mSCP = value; }
        }

        #region colors for the 10 specialized color slots 

        private static int MAX_COLORS = 10;
        /// <summary>
        /// Static, so all picker windows share these ten slots; the enum names indexes 0 to 8 only.
        /// </summary>
        public static Color[] SiteColors = new Color[10];
        public static SolidColorBrush[] mSiteBrush = new SolidColorBrush[10];
        public SolidColorBrush[] SiteBrush
        {
            get { return mSiteBrush; }
        }
        #endregion

        public SolidColorBrush SelectedColorBrush { get; private set; }
        public uint SelectedColorIndex { get; private set; }

        public enum BasicColors
        {
            /// Specialized colors as indexes, mapped to SiteColors static array
            COL_DARKBLUE = 0, COL_LIGHTBLUE = 1, COL_LIGHTYELLOW = 2, COL_ORANGE = 3, COL_RED = 4, COL_PURPLE = 5, COL_DARKGREEN = 6, COL_LIGHTGREEN = 7, COL_TEAL = 8,
        };
        /// Basic fixed colors for site/media plane mapping
        public SolidColorBrush COL_DARKBLUE { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_DARKBLUE]); } }
        /// <summary>
        /// Each getter builds a new brush from the current SiteColors entry. Before SetBasicColors
        /// runs, entries hold the default Color, which is transparent black.
        /// </summary>
        public SolidColorBrush COL_LIGHTBLUE { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTBLUE]); } }
        public SolidColorBrush COL_LIGHTYELLOW { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTYELLOW]); } }
        public SolidColorBrush COL_ORANGE { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_ORANGE]); } }
        public SolidColorBrush COL_RED { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_RED]); } }
        public SolidColorBrush COL_PURPLE { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_PURPLE]); } }
        public SolidColorBrush COL_DARKGREEN { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_DARKGREEN]); } }
        public SolidColorBrush COL_LIGHTGREEN { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTGREEN]); } }
        public SolidColorBrush COL_TEAL { get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_TEAL]); } }
        #region default PELDATRA color pallette

        /// <summary>
        /// Assign default fixed colors based on a traditional fixed PELDATRA palette
        /// </summary>
        private void SetBasicColors()
        {
            // FromScRgb takes alpha, red, green and blue in the 0-1 scRGB range, so every entry is
            // fully opaque.
            SiteColors[(int)BasicColors.COL_DARKBLUE] = Color.FromScRgb(1.0f, 0.0f, 0.0f, 1.0f);  // Dark Blue
            SiteColors[(int)BasicColors.COL_LIGHTBLUE] = Color.FromScRgb(1.0f, 0.0f, 0.5f, 0.5f);  // Light Blue
            SiteColors[(int)BasicColors.COL_LIGHTYELLOW] = Color.FromScRgb(1.0f, 1.0f, 0.95f, 0.00f);   // LightYellow
            SiteColors[(int)BasicColors.COL_ORANGE] = Color.FromScRgb(1.0f, 0.80f, 0.5f, 0.0f);   // Orange
            SiteColors[(int)BasicColors.COL_RED] = Color.FromScRgb(1.0f, 1.0f, 0.001f, 0.001f);   // Red
            SiteColors[(int)BasicColors.COL_PURPLE] = Color.FromScRgb(1.0f, 0.5f, 0.01f, 0.1f);   // Purple
            SiteColors[(int)BasicColors.COL_DARKGREEN] = Color.FromScRgb(1.0f, 0.0f, 0.3f, 0.0f);   // DarkGreen
            SiteColors[(int)BasicColors.COL_LIGHTGREEN] = Color.FromScRgb(1.0f, 0.0f, 0.95f, 0.0f);   // LightGreen
            SiteColors[(int)BasicColors.COL_TEAL] = Color.FromScRgb(1.0f, 0.0f, 1f, 0.3f);    // Teal

            // Only indexes 0 to 8 get brushes, so mSiteBrush[9] stays null. These brushes keep the
            // color values set at this point, unlike the COL_ getters.
            for (int i = 0; i < 9; i++)
            {
                mSiteBrush[i] = new SolidColorBrush(SiteColors[i]);
            }
        }

        #endregion

        #region ui button actions
        private void btn1_Click(object sender, RoutedEventArgs e)
        {
                // The Tag must be a non-negative integer string within the range of SCP.SiteBrush;
                // for example, Tag "3" selects SCP.SiteBrush[3]. A missing Tag makes this throw.
                SelectedColorIndex = uint.Parse((sender as Button).Tag.ToString());
                SelectedColorBrush = SCP.SiteBrush[SelectedColorIndex];
                // Only SelectedColorBrush is announced; SelectedColorIndex changes without
                // notification.
                OnPropertyChanged("SelectedColorBrush");            
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Hiding keeps the window and its selection readable so it can be shown again, whereas
            // Button_Click_1 closes it for good.
            this.Hide();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
