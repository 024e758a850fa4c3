/*
 * Turns a bound number into a boolean that says whether it is at least the binding parameter.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melralix.UI.Converters
{
    public class IsGreaterThanOrEqualToConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both sides are read with the invariant culture, so a XAML parameter of "0.5" parses
            // the same in any locale; a value of 0.5 then gives true.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) >= System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
