/*
 * Binds a radio button's checked state to an enum value. Convert returns true when the bound value
 * equals the enum member named by the string parameter, and ConvertBack hands back that parameter
 * string only when the button becomes checked.
 */
namespace BradaVan.RIOS.CHW.FTS
{
    using System;
    using System.Windows.Data;

    public class RadioGroupButtonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var enumString = parameter as string;

            if (enumString == null)
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }

            if (!Enum.IsDefined(value.GetType(), value))
            {
                return System.Windows.DependencyProperty.UnsetValue;
            }

            var enumValue = Enum.Parse(value.GetType(), enumString);
            return enumValue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking must write nothing, or the button being cleared would overwrite the value
            // just set by the newly checked one.
            if (!value.Equals(true))
                return Binding.DoNothing;

            return parameter;
        }
    }
}
