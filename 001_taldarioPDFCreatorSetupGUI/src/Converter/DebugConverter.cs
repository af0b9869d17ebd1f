/*
 * Passes values through unchanged in both directions and writes each one to the debug output,
 * which only appears when the DEBUG symbol is defined.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Debug.WriteLine(value);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Debug.WriteLine(value);
            return value;
        }
    }
}
