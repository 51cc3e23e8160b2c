/*
 * Offsets a double binding value, such as a font size, by an amount given as the converter
 * parameter; non-double values or a missing parameter pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Velnetro.Components.View.Converters
{
    public class RelativeFontConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && value is double x)
            {
                // FontSizeConverter parses the parameter's string form, so 12 with "2" gives 14.
                var delta = (double)new FontSizeConverter().ConvertFrom(parameter.ToString());
                return x + delta;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
