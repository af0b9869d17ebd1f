/*
 * Opens the interactive setup window over the injected MainWindowViewModel and returns the exit
 * reason that view model holds once ShowDialog returns.
 */
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public class MainWindowLauncher : IMainWindowLauncher
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly IWindowHandleProvider _windowHandleProvider;

        public MainWindowLauncher(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            _windowHandleProvider = windowHandleProvider;
        }

        public ExitReason LaunchMainWindow(UserInput userInput)
        {
            var dialog = new MainWindow(_viewModel, _windowHandleProvider);

            dialog.ShowDialog(userInput);
            // Read from the same view model instance handed to the window, so it is whatever exit
            // reason the window left there.
            return _viewModel.ExitReason;
        }
    }
}
