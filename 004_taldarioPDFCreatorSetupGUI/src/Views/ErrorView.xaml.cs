/*
 * Code-behind of the error view; when LogButton has loaded, it receives logical focus in this
 * view's focus scope and keyboard focus.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ErrorView : UserControl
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
