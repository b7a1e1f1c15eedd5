/*
 * Builds a fixed set of nine site colors and exposes each one as a solid brush or as an image
 * brush. Constructing an instance calls SetBasicColors, which writes the colors into static arrays
 * shared by every instance and caches one SolidColorBrush per color in mSiteBrush. The BasicColors
 * enum gives each color's array index, and the COL_ and ICOL_ properties read those arrays by that
 * index.
 */
using System.Windows.Media;
using BradaVan.Global.Tools;

namespace BradaVan.RIOS.CHWCommon.BSCI
{
    public class SiteColorPalette
    {
        /// <summary>
        /// Array length for all three static arrays; the BasicColors enum uses indices 0 to 8 of
        /// it.
        /// </summary>
        private static int MAX_COLORS = 10;
        
        public static Color[] SiteColors = new Color[MAX_COLORS];

        /// <summary>
        /// Images read by the ICOL_ properties, indexed by BasicColors like SiteColors.
        /// </summary>
        public static ImageSource[] SiteColorsImage = new ImageSource[MAX_COLORS];

        public static SolidColorBrush[] mSiteBrush = new SolidColorBrush[MAX_COLORS];

        /// <summary>
        /// Each value's integer is its slot in SiteColors, SiteColorsImage and mSiteBrush, so
        /// reordering the values changes which color each name gets.
        /// </summary>
        public enum BasicColors
        {
            COL_DARKBLUE,
            COL_LIGHTBLUE,
            COL_LIGHTYELLOW,
            COL_ORANGE,
            COL_RED,
            COL_PURPLE,
            COL_DARKGREEN,
            COL_LIGHTGREEN,
            COL_TEAL
        }

	    
        /// <summary>
        /// Returns the shared static cache of per-color brushes filled by SetBasicColors.
        /// </summary>
        public SolidColorBrush[] SiteBrush
        {
            get { return mSiteBrush; }
        }

        /// <summary>
        /// Each COL_ getter builds a new brush from the current SiteColors entry rather than
        /// returning the cached one in SiteBrush.
        /// </summary>
        public SolidColorBrush COL_DARKBLUE
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_DARKBLUE]); }
        }

        public SolidColorBrush COL_LIGHTBLUE
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTBLUE]); }
        }

        public SolidColorBrush COL_LIGHTYELLOW
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTYELLOW]); }
        }

        public SolidColorBrush COL_ORANGE
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_ORANGE]); }
        }

        public SolidColorBrush COL_RED
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_RED]); }
        }

        public SolidColorBrush COL_PURPLE
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_PURPLE]); }
        }

        public SolidColorBrush COL_DARKGREEN
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_DARKGREEN]); }
        }

        public SolidColorBrush COL_LIGHTGREEN
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_LIGHTGREEN]); }
        }

        public SolidColorBrush COL_TEAL
        {
            get { return new SolidColorBrush(SiteColors[(int)BasicColors.COL_TEAL]); }
        }

        /// <summary>
        /// Each ICOL_ getter wraps the SiteColorsImage entry at the same index in a new ImageBrush.
        /// </summary>
        public ImageBrush ICOL_DARKBLUE
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_DARKBLUE]); }
        }

        public ImageBrush ICOL_LIGHTBLUE
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_LIGHTBLUE]); }
        }

        public ImageBrush ICOL_LIGHTYELLOW
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_LIGHTYELLOW]); }
        }

        public ImageBrush ICOL_ORANGE
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_ORANGE]); }
        }

        public ImageBrush ICOL_RED
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_RED]); }
        }

        public ImageBrush ICOL_PURPLE
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_PURPLE]); }
        }

        public ImageBrush ICOL_DARKGREEN
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_DARKGREEN]); }
        }

        public ImageBrush ICOL_LIGHTGREEN
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_LIGHTGREEN]); }
        }

        public ImageBrush ICOL_TEAL
        {
            get { return new ImageBrush(SiteColorsImage[(int)BasicColors.COL_TEAL]); }
        }

        /// <summary>
        /// Every construction rewrites the static color arrays, so all instances share one palette.
        /// </summary>
        public SiteColorPalette()
        {
            SetBasicColors();
        }

        private void SetBasicColors()
        {
            // FromScRgb takes alpha, red, green and blue as scRGB floats from 0 to 1; here alpha 1
            // is fully opaque and only blue is set.
            SiteColors[(int)BasicColors.COL_DARKBLUE] = Color.FromScRgb(1, 0, 0, 1); // dark blue

            SiteColors[(int)BasicColors.COL_LIGHTBLUE] = Color.FromScRgb(1, 0, 0.5f, 0.5f); // light blue (teal)

            SiteColors[(int)BasicColors.COL_LIGHTYELLOW] = Color.FromScRgb(1, 1, 0.95f, 0); // light yellow

            SiteColors[(int)BasicColors.COL_ORANGE] = Color.FromScRgb(1, 0.8f, 0.5f, 0); // orange

            SiteColors[(int)BasicColors.COL_RED] = Color.FromScRgb(1, 1, 0.001f, 0.001f); // red

            SiteColors[(int)BasicColors.COL_PURPLE] = Color.FromScRgb(1, 0.5f, 0.01f, 0.1f); // purple

            SiteColors[(int)BasicColors.COL_DARKGREEN] = Color.FromScRgb(1, 0, 0.3f, 0); // dark green

            SiteColors[(int)BasicColors.COL_LIGHTGREEN] = Color.FromScRgb(1, 0, 0.95f, 0); // light green

            SiteColors[(int)BasicColors.COL_TEAL] = Color.FromScRgb(1, 0, 1, 0.3f); // teal


            // COL_TEAL is the last enum value, so the bound is 8 + 1 = 9 and slots 0 to 8 get a
            // brush; the tenth slot is not filled here.
            for (int i = 0; i < (int)BasicColors.COL_TEAL + 1; i++)
                SiteBrush[i] = new SolidColorBrush(SiteColors[i]);
        }
    }
}
