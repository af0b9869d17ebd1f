using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using taldario.Banners.Helper;
using taldario.Obsidian;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// The wizard window: runs the view model's steps, shows the current step, and shows every
    /// interaction raised on the view model's InteractionRequest in an overlay.
    /// </summary>
    public partial class MainWindow
    {
        private readonly MainWindowViewModel _viewModel;
        private readonly IWindowHandleProvider _windowHandleProvider;
        // CommandManager keeps its handlers weakly; this field keeps the forwarder alive with the window.
        private readonly EventHandler _requerySuggested = (sender, args) => CommandRequery.Raise();
        private bool _closingRequested;

        /// <summary>
        /// The views of the interactions; the start sets it before the window is created.
        /// </summary>
        public static InteractionViewFactory InteractionViews { get; set; }

        public MainWindow(MainWindowViewModel viewModel, IWindowHandleProvider windowHandleProvider)
        {
            _viewModel = viewModel;
            _windowHandleProvider = windowHandleProvider;
            DataContext = viewModel;
            InitializeComponent();

            ((InteractionRequest)viewModel.InteractionRequest).SetHandler(ShowOverlayAsync);
            viewModel.ClosingRequest += (sender, args) => CloseWindow();
            CommandManager.RequerySuggested += _requerySuggested;
        }

        /// <summary>
        /// Runs the wizard once the window has loaded and closes the window when the last step is done.
        /// </summary>
        public bool? ShowDialog(UserInput userInput)
        {
            Loaded += async (sender, args) =>
            {
                await _viewModel.Run(userInput);
                CloseWindow();
            };
            return ShowDialog();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            _windowHandleProvider.MainWindowHandle = new WindowInteropHelper(this).Handle;
        }

        /// <summary>
        /// Closing from the title bar goes through the view model's close command, and does nothing
        /// while the step hides the close button or an interaction is shown. The command runs after
        /// this event, because the window cannot be closed while it is closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_closingRequested)
                return;

            e.Cancel = true;
            if (_viewModel.ShowCloseButton && OverlayPanel.Visibility != Visibility.Visible)
                Dispatcher.InvokeAsync(() => _viewModel.CloseWindowCommand.Execute(null));
        }

        private void CloseWindow()
        {
            _closingRequested = true;
            Close();
        }

        private async Task ShowOverlayAsync(IInteraction interaction)
        {
            var (view, _, finished) = InteractionViews.CreateView(interaction);
            OverlayContent.Content = view;
            OverlayPanel.Visibility = view == null ? Visibility.Collapsed : Visibility.Visible;

            await finished;

            OverlayPanel.Visibility = Visibility.Collapsed;
            OverlayContent.Content = null;
        }
    }
}
