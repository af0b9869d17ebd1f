/*
 * Maps booleans to configurable Visibility values and back; by default true shows the element and
 * false collapses it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        public BoolToVisibilityConverter()
        {
            // set defaults
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-boolean values, including null, give null rather than either visibility.
            if (!(value is bool))
                return null;
            return (bool) value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True is checked first, so if both values are set equal, converting back always
            // yields true. A visibility matching neither, such as Hidden with the defaults, yields
            // null.
            if (Equals(value, TrueValue))
                return true;
            if (Equals(value, FalseValue))
                return false;
            return null;
        }
    }
}
