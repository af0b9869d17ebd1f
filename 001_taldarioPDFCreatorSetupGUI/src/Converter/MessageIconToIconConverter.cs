/*
 * Turns a MessageIcon value into the matching icon resource from the assembly's Icons.xaml
 * dictionary, with one key for each of the four handled members.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace taldario.PDFCreator.Setup.GUI.Converter
{
    public class MessageIconToIconConverter : IValueConverter
    {
        private readonly ResourceDictionary _resourceDictionary;

        public MessageIconToIconConverter()
        {
            // Each converter instance loads its own copy of the dictionary once, from a relative
            // component URI into the GUI assembly, and reuses it for every conversion.
            _resourceDictionary = new ResourceDictionary
            {
                Source = new Uri("GUI;component/Styles/Icons.xaml", UriKind.Relative)
            };
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MessageIcon messageIcon;
            // Only MessageIcon values are accepted: null or any other type throws, and so does an
            // enum value outside the four mapped cases.
            if (value is MessageIcon)
                messageIcon = (MessageIcon) value;
            else
                throw new NotImplementedException();

            switch (messageIcon)
            {
                case MessageIcon.Error:
                    return _resourceDictionary["Icon.Error"];

                case MessageIcon.Warning:
                    return _resourceDictionary["Icon.Warning"];

                case MessageIcon.Question:
                    return _resourceDictionary["Icon.Question"];

                case MessageIcon.Info:
                    return _resourceDictionary["Icon.Info"];

                default:
                    throw new NotImplementedException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Works in one direction only; converting back always throws.
            throw new NotImplementedException();
        }
    }
}
