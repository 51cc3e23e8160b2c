/*
 * Maps a bound value to one of two configured objects for one-way WPF bindings: a bool picks
 * directly, an int counts as true only above zero, null picks FalseValue and any other object
 * picks TrueValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Velnetro.Components.View.Converters
{
    public class BooleanToObjectConverter : IValueConverter
    {
        public BooleanToObjectConverter()
        {
        }

        public BooleanToObjectConverter(object trueValue, object falseValue)
        {
            TrueValue = trueValue;
            FalseValue = falseValue;
        }

        public object TrueValue { get; set; }
        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case bool o:
                    return o ? TrueValue : FalseValue;
                case int i:
                    // Zero and negative numbers both give FalseValue; for example 3 gives
                    // TrueValue, while 0 and -1 give FalseValue.
                    return i > 0 ? TrueValue : FalseValue;
                case null:
                    return FalseValue;
                default:
                    return TrueValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
