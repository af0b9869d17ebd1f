/*
 * Code-behind for ArchitectSecondChanceView. When InstallButton finishes loading, it is set as the
 * focused element of the view and given keyboard focus, so key input reaches it first.
 */
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Interaction logic for ArchitectSecondChanceView.xaml
    /// </summary>
    public partial class ArchitectSecondChanceView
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
