/*
 * Code-behind of a view that moves focus to its InstallButton on load, setting both logical focus
 * within this view's focus scope and keyboard focus.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class ArchitectSecondChanceView : UserControl
    {
        public ArchitectSecondChanceView()
        {
            InitializeComponent();
        }

        private void InstallButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, InstallButton);
            Keyboard.Focus(InstallButton);
        }
    }
}
