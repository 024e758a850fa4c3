/*
 * Turns a bound count of seconds into a TimeSpan.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Melralix.UI.Converters
{
    public class SecondsToTimeSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Fractions are kept, so 90.5 gives 1 minute 30.5 seconds, and a null value converts
            // to 0 and gives TimeSpan.Zero.
            return TimeSpan.FromSeconds(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
