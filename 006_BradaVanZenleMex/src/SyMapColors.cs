/*
 * A fixed 40-color palette for map objects, addressed by index 0 to 39. It converts an index or a
 * WinForms color to a WPF color and looks up a color's index.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace BradaVan.ZenleMex
{
    public class SyMapColors
    {
        /// <summary>
        /// The order sets the index used by the ColorIndex fields. The last entry, black at index
        /// 39, is also GetColorIndex's fallback.
        /// </summary>
        private static readonly Color[] _syMapColors = new Color[40] { 
        Color.FromArgb(153,51,102),
        Color.FromArgb(255,153,204),
        Color.FromArgb(255,0,255),
        Color.FromArgb(128,0,128),
        Color.FromArgb(204,153,255),
        Color.FromArgb(0,0,255),
        Color.FromArgb(0,0,128),
        Color.FromArgb(51,51,153),
        Color.FromArgb(102,102,153),
        Color.FromArgb(51,102,255),
        Color.FromArgb(0,51,102),
        Color.FromArgb(153,204,255),
        Color.FromArgb(0,204,255),
        Color.FromArgb(0,255,255),
        Color.FromArgb(0,128,128),
        
        Color.FromArgb(51,204,204),
        Color.FromArgb(204,255,255),
        Color.FromArgb(51,153,102),
        Color.FromArgb(0,255,0),
        Color.FromArgb(0,128,0),

        Color.FromArgb(0,51,0),
        Color.FromArgb(204,255,204),
        Color.FromArgb(153,204,0),
        Color.FromArgb(255,255,0),
        Color.FromArgb(128,128,0),
        Color.FromArgb(51,51,0),
        Color.FromArgb(255,255,153),
        Color.FromArgb(255,204,0),
        Color.FromArgb(255,153,0),
        Color.FromArgb(255,204,153),
        Color.FromArgb(255,102,0),
        Color.FromArgb(153,51,0),
        Color.FromArgb(255,0,0),
        Color.FromArgb(128,0,0),
        Color.FromArgb(255,255,255),
        Color.FromArgb(192,192,192),
        Color.FromArgb(150,150,150),
        Color.FromArgb(128,128,128),
        Color.FromArgb(51,51,51),
        Color.FromArgb(0,0,0)
        };

        /// <summary>
        /// Returns the array itself, not a copy, so writing into it changes the shared palette.
        /// </summary>
        public static Color[] GetColors()
        {
            return _syMapColors;
        }

        /// <summary>
        /// Built on the first GetColorIndex call; it maps each palette color's hash code to its
        /// index.
        /// </summary>
        static Dictionary<int, int> _colorHashIndexList = null;

        public static System.Windows.Media.Color GetWpfColor(System.Drawing.Color colorWinforms)
        {
            return System.Windows.Media.Color.FromArgb(colorWinforms.A, colorWinforms.R, colorWinforms.G, colorWinforms.B);
        }

        /// <summary>
        /// An index outside 0 to 39 throws IndexOutOfRangeException; the same holds for
        /// GetWinformsColor.
        /// </summary>
        public static System.Windows.Media.Color GetWpfColor(int colorIndex)
        {
            System.Drawing.Color colorWinforms = _syMapColors[colorIndex];
            return System.Windows.Media.Color.FromArgb(colorWinforms.A, colorWinforms.R, colorWinforms.G, colorWinforms.B);
        }

        public static System.Drawing.Color GetWinformsColor(int colorIndex)
        {
            return _syMapColors[colorIndex];
        }

        public static int GetColorIndex(System.Drawing.Color color)
        {
            if (_colorHashIndexList == null)
            {
                _colorHashIndexList = new Dictionary<int, int>();

                int i = 0;
                foreach (Color c in _syMapColors)
                {
                    // Dictionary.Add throws on a repeated key, so every palette hash code must
                    // differ.
                    _colorHashIndexList.Add(c.GetHashCode(), i);
                    ++i;
                }
            }
            // Matching uses the hash code only, not Equals. Color.FromArgb(0, 0, 255) gives 5, and
            // a color whose hash is not in the table gives 39.
            int hashCode = color.GetHashCode();

            //color hashcode not found
            if (!_colorHashIndexList.ContainsKey(hashCode))
            {
                return 39;
            }
            return _colorHashIndexList[hashCode];
        }
    }
}
