/*
 * Inverts a boolean for one-way WPF bindings; a null value passes through as null, and converting
 * back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PrintStation.Converters
{
    class BooleanInversionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // Any non-null value that is not a bool makes this cast throw.
            bool convertParam = (bool)value;
            return !convertParam;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
