/*
 * Shows the edition's logo and, for one edition, a custom text line. Setting the EditionProperties
 * dependency property runs a static change callback that refreshes the text block first and then
 * the logo content, which is looked up as a resource keyed by the edition name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Controls
{
    /// <summary>
    ///     Interaction logic for ApplicationLogoControl.xaml
    /// </summary>
    public partial class ApplicationLogoControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Every new value, including null, goes through the change callback, which is the only
        /// path in this control that updates text and logo.
        /// </summary>
        public static readonly DependencyProperty EditionPropertiesProperty =
            DependencyProperty.Register("EditionProperties", typeof(IEditionProperties), typeof(ApplicationLogoControl),
                new PropertyMetadata(EditionPropertiesChangedCallback));

        public IEditionProperties EditionProperties
        {
            get { return (IEditionProperties)GetValue(EditionPropertiesProperty); }
            set { SetValue(EditionPropertiesProperty, value); }
        }

        private static void EditionPropertiesChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only for this control type, so the cast holds.
            var logo = d as ApplicationLogoControl;
            logo.SetCustomText();
            logo.SetLogo();
        }

        private void SetCustomText()
        {
            // Only the edition named exactly "Custom" shows text; any other edition, or none, clears it.
            if (EditionProperties?.EditionName != "Custom")
            {
                CustomTextBlock.Text = "";
                return;
            }

            // With a trial expiry the text is the custom text, " - " and the expiry string; for
            // example, custom text "Demo" with expiry "X" gives "Demo - X".
            if (string.IsNullOrEmpty(EditionProperties.TrialExpireDate))
                CustomTextBlock.Text = EditionProperties.CustomText;
            else
                CustomTextBlock.Text = EditionProperties.CustomText + " - " + EditionProperties.TrialExpireDate;
        }

        private void SetLogo()
        {
            // The key is the edition name with its spaces removed, e.g. "Terminal Server" gives
            // "PDFCreator.TerminalServer". Without edition properties no logo is shown.
            var resourceName = "PDFCreator." + EditionProperties?.EditionName.Replace(" ", "");
            // A resource with the built key must be reachable from this control, or FindResource
            // throws. The null check keeps the bare key "PDFCreator." from ever being looked up.
            LogoContentControl.Content = EditionProperties == null ? null : FindResource(resourceName);
        }

        public ApplicationLogoControl()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
