/*
 * Chooses between two configurable objects according to whether the bound value is a blank string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class StringIsNullOrWhiteSpaceConverter : IValueConverter
    {
        public object TrueValue { get; set; }
        public object FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string values count as null, so an int 5 yields TrueValue just as "  " does;
            // values that were never set yield null.
            return string.IsNullOrWhiteSpace(value as string) ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
