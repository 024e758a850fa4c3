/*
 * Shows an element only when the bound value's text equals the binding parameter's text, so a
 * string parameter can pick out one enum member.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melralix.UI.Converters
{
    public class EnumMatchToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or a null parameter gives Collapsed.
            return value != null && parameter != null && value.ToString() == parameter.ToString() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
