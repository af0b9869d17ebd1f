/*
 * Changes the casing of bound strings in one direction only, upper case by default.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class CaseConverter : IValueConverter
    {
        private CultureInfo _culture;

        public CaseConverter()
        {
            Case = CharacterCasing.Upper;
            // The culture is captured once at construction; the culture argument later passed to
            // Convert plays no part in casing.
            _culture = CultureInfo.CurrentCulture;
        }

        public CharacterCasing Case { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var s = value as string;
            if (s != null)
                switch (Case)
                {
                    case CharacterCasing.Lower:
                        return s.ToLower(_culture);

                    case CharacterCasing.Normal:
                        return s;

                    case CharacterCasing.Upper:
                        return s.ToUpper(_culture);

                    default:
                        return s;
                }
            // Null and non-string values become an empty string instead of passing through.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back always throws, so only one-way bindings can use this converter.
            throw new NotImplementedException();
        }
    }
}
