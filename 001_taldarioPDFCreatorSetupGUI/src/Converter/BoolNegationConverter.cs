/*
 * Negates boolean binding values in both directions and picks the cast by the binding's target
 * type, not by the value's own type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    [ValueConversion(typeof(bool), typeof(bool))]
    [ValueConversion(typeof(bool?), typeof(bool))]
    public class BoolNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(bool?))
            {
                var nullableBoolValue = (bool?) value;
                // Null stays null, so a nullable target keeps its undecided state instead of
                // becoming true or false.
                return nullableBoolValue == null ? null : !nullableBoolValue;
            }
            if (targetType == typeof (bool))
                return !((bool) value);

            // Any other target type, such as object or string, is rejected.
            throw new InvalidOperationException("The target must be a boolean");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negation is its own inverse, so converting back reuses Convert.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
