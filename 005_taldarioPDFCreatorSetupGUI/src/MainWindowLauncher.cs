/*
 * Shows the setup's main window for interactive mode and reports how it ended. A new window is
 * built around the shared view model on each call. After ShowDialog returns, the exit reason is
 * read from that view model, so the window's flow must have set it by then.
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
            var mainWindow = new MainWindow(_viewModel, _windowHandleProvider);
            mainWindow.ShowDialog(userInput);
            return _viewModel.ExitReason;
        }
    }
}
