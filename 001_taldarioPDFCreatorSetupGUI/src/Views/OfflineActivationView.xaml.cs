/*
 * Code-behind with no logic beyond loading its XAML. All behaviour comes from the markup and its
 * bindings.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Interaction logic for OfflineActivationView.xaml
    /// </summary>
    public partial class OfflineActivationView : UserControl
    {
        public OfflineActivationView()
        {
            InitializeComponent();
        }
    }
}
