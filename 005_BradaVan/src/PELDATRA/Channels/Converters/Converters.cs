using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using BradaVan.RIOS.CHWCommon.Assets;

namespace PELDATRA.Channels.Converters
{
    /// <summary>
    /// Text colour for a row: black when the value is true, grey when false.
    /// </summary>
    public class BoolToInUseValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // A target other than Brush, or a value that is not bool, gives null, leaving the
            // binding with no brush.
            if (targetType != typeof(Brush) || !(value is bool))
                return null;

            if ((bool)value)
                return Brushes.Black;
            return Brushes.Gray;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Row background by activity state. Receiving is green, transmitting is red, and any other
    /// state gives null.
    /// </summary>
    public class AssetActivityStateToBrushValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Brush) || !(value is AssetActivityState))
                return null;

            switch ((AssetActivityState)value)
            {
                case AssetActivityState.Normal:
                    // Each pair is a light top colour and a darker bottom colour at 90 degrees.
                    // The same neutral pair, 252 to 230 grey, marks the idle state across these
                    // converters.
                    return new LinearGradientBrush(Color.FromRgb(252, 252, 252), Color.FromRgb(230, 230, 230), 90.0);
                case AssetActivityState.Receiving:
                    return new LinearGradientBrush(Color.FromRgb(224, 255, 224), Color.FromRgb(128, 255, 128), 90.0);
                case AssetActivityState.Transmitting:
                    return new LinearGradientBrush(Color.FromRgb(255, 192, 192), Color.FromRgb(255, 64, 64), 90.0);
                default:
                    return null;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Green while the PTT is held, neutral grey otherwise. This matches the Receiving shade of the
    /// activity converter.
    /// </summary>
    public class BoolToPttIsDownValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Brush) || !(value is bool))
                return null;

            if ((bool)value)
                return new LinearGradientBrush(Color.FromRgb(224, 255, 224), Color.FromRgb(128, 255, 128), 90.0);
            return new LinearGradientBrush(Color.FromRgb(252, 252, 252), Color.FromRgb(230, 230, 230), 90.0);
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Yellow marks the row selected for PTT.
    /// </summary>
    public class BoolToSelectedValueConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Brush) || !(value is bool))
                return null;

            if ((bool)value)
                return new LinearGradientBrush(Color.FromRgb(255, 255, 224), Color.FromRgb(255, 255, 0), 90.0);
            return new LinearGradientBrush(Color.FromRgb(252, 252, 252), Color.FromRgb(230, 230, 230), 90.0);
        }

        /// <summary>
        /// One-way only. These converters are not meant for two-way bindings.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
