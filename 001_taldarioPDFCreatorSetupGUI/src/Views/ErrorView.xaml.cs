/*
 * Code-behind for ErrorView. Once LogButton has loaded, it gets both logical and keyboard focus,
 * which makes it the first target for key input.
 */
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Interaction logic for ErrorView.xaml
    /// </summary>
    public partial class ErrorView
    {
        public ErrorView()
        {
            InitializeComponent();
        }

        private void LogButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, LogButton);
            Keyboard.Focus(LogButton);
        }
    }
}
