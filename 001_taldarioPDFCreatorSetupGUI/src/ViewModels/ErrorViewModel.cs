/*
 * Shows the setup's error page, either after the installer run is not reported as successful or
 * when an exception is passed in directly. Both paths copy the log file path from the setup runner
 * and set an error text. Both then return one shared task that nothing in this class completes, so
 * the page stays up until the window is closed.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ErrorViewModel : TranslatableViewModelBase<ErrorViewTranslation>, IWorkflowViewModel
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly ISetupRunner _setupRunner;
        private readonly IEditionProperties _editionProperties;
        /// <summary>
        /// Shared by ExecuteWorkflowStep and ShowError. It is left pending so the workflow waits on
        /// this page.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public ErrorViewModel(ITranslationUpdater translationUpdater, ISetupStatusProvider setupStatusProvider,
            ISetupRunner setupRunner, IEditionProperties editionProperties, IUrlOpenCommand urlOpenCommand)
            : base(translationUpdater)
        {
            _setupStatusProvider = setupStatusProvider;
            _setupRunner = setupRunner;
            _editionProperties = editionProperties;
            OpenCommand = urlOpenCommand;
        }

        private string _errorMessage;

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        public ICommand OpenCommand { get; }

        /// <summary>
        /// Starts as Visible, the enum's default value, and is hidden only for a failed uninstall.
        /// The explicit RaisePropertyChanged below is needed because this auto-property raises no
        /// notice itself.
        /// </summary>
        public Visibility ShowSetupLogVisibility { get; private set; }

        private string _logFile;

        public string LogFile
        {
            get
            {
                return _logFile;
            }
            set
            {
                SetProperty(ref _logFile, value);
            }
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Runs whenever the status does not report a successful installation.
            return !_setupStatusProvider.Status.InstalledSuccessfully();
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            LogFile = _setupRunner.LogFile;

            // A failed uninstall of the current version gets a fixed message and no log link.
            // Every other failure shows the installer exit code inside the formatted text.
            if (_setupStatusProvider.Status.ExitReason == ExitReason.MsiUninstallFailed)
            {
                ErrorMessage = Translation.FailedToUninstallCurrentVersion;
                ShowSetupLogVisibility = Visibility.Collapsed;
                RaisePropertyChanged(nameof(ShowSetupLogVisibility));
            }
            else
                ErrorMessage = Translation.FormatErrorDuringSetup(_setupStatusProvider.Status.MsiExitCode);

            return _taskCompletionSource.Task;
        }

        public Task ShowError(Exception exception)
        {
            LogFile = _setupRunner.LogFile;
            // ToString includes the exception type, message and stack trace, not just the message.
            ErrorMessage = exception.ToString();

            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithoutWarning;
        }
    }
}
