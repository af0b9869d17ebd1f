/*
 * Code-behind for the proxy settings view: it loads the markup, then sets the injected view model
 * as DataContext so bindings resolve against it.
 */
using taldario.PDFCreator.Setup.GUI.Interactions.ProxySettings;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public partial class ProxySettingsView : UserControl
    {
        public ProxySettingsView(ProxySettingsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
