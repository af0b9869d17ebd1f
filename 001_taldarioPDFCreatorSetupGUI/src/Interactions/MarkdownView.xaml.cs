namespace taldario.PDFCreator.Setup.GUI.Interactions;

/// <summary>
///     Shows the Markdown text of a ShowMarkdownInteraction as plain text.
/// </summary>
public partial class MarkdownView
{
    public MarkdownView(ViewModels.MarkdownViewModel viewModel)
    {
        // Set before InitializeComponent, as in MessageView, so the bindings see the view model at once.
        DataContext = viewModel;
        InitializeComponent();
    }
}
