/*
 * Code-behind for the closing view: when StartButton has loaded, it gets logical focus in this
 * view's focus scope and keyboard focus as well.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class FinalView : UserControl
    {
        public FinalView()
        {
            InitializeComponent();
        }

        private void StartButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, StartButton);
            Keyboard.Focus(StartButton);
        }
    }
}
