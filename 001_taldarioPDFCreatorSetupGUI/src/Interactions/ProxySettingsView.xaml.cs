namespace taldario.PDFCreator.Setup.GUI.Interactions;

/// <summary>
///     Interaction logic for ProxySettingsView.xaml
/// </summary>
public partial class ProxySettingsView
{
    public ProxySettingsView(ProxySettingsViewModel viewModel)
    {
        InitializeComponent();

        // The DataContext is set after InitializeComponent, so bindings first evaluate without a
        // view model.
        DataContext = viewModel;
    }
}
