using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

/// <summary>
///     Offers the newer setup and shows the download progress.
/// </summary>
public partial class UpdateDownloadView
{
    public UpdateDownloadView(UpdateDownloadViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
    }
}
