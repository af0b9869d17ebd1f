/*
 * Asks for the account a service should run under, for new installs only, and holds the setup
 * workflow on this view until the choice is valid. ExecuteWorkflowStep swaps in the workflow's
 * UserInput and returns a task that completes only when ApplyCommand succeeds. Username and
 * Password read from and write to that UserInput directly. ApplyCommand either clears the
 * credentials when the system account is chosen or checks them with IServiceLogonCheckHelper. If
 * the check fails, it shows an error message and leaves the task pending so the user can try
 * again. SetUserCommand fills Username from a directory picker.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public abstract class ServiceConfigViewModelBase<T> : TranslatableViewModelBase<T>, IWorkflowViewModel where T : ServiceConfigViewTranslation, new()
    {
        internal static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Compared with GetLastWin32Error after a failed logon check to pick the message; any
        /// other code gets the generic message with the number in it.
        /// </summary>
        private const int ErrorLogonFailure = 1326;
        private const int ErrorLogonTypeNotGranted = 1385;

        private readonly IDirectoryObjectPicker _directoryObjectPicker;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private bool _useSystemAccount;

        public ICommand SetUserCommand { get; }
        public ExclusiveAsyncCommand ApplyCommand { get; }

        public bool UseSystemAccount
        {
            get { return _useSystemAccount; }
            set { _useSystemAccount = value; RaisePropertyChanged(nameof(UseSystemAccount)); }
        }

        public string Username
        {
            get { return _userInput.ServiceUsername; }
            set { _userInput.ServiceUsername = value; RaisePropertyChanged(nameof(Username)); }
        }

        public string Password
        {
            get { return _userInput.ServicePassword; }
            set { _userInput.ServicePassword = value; RaisePropertyChanged(nameof(Password)); }
        }

        /// <summary>
        /// Placeholder so Username and Password work before ExecuteWorkflowStep runs; that method
        /// replaces it with the workflow's own instance, and values set earlier stay in this
        /// placeholder.
        /// </summary>
        private UserInput _userInput = new UserInput();
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        private readonly Lock _commandLock = new Lock();

        public ServiceConfigViewModelBase(ITranslationUpdater translationUpdater,
            IDirectoryObjectPicker directoryObjectPicker,
            IInteractionRequest interactionRequest,
            IServiceLogonCheckHelper serviceLogonCheckHelper,
            ISetupStatusProvider setupStatusProvider)
            : base(translationUpdater)
        {
            _directoryObjectPicker = directoryObjectPicker;
            _interactionRequest = interactionRequest;
            SetUserCommand = new DelegateCommand(SelectUser);
            ApplyCommand = new ExclusiveAsyncCommand(StartInstallOrUpdate, _commandLock);
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            _setupStatusProvider = setupStatusProvider;
        }

        /// <summary>
        /// Completes the workflow step only when the system account is chosen or the logon check
        /// passes; otherwise it returns and leaves the step's task pending, so the view stays open.
        /// </summary>
        private async Task StartInstallOrUpdate(object obj)
        {
            if (UseSystemAccount)
            {
                // Clears any username and password entered earlier, so the system-account choice
                // carries no credentials into the install.
                _userInput.ServiceUsername = "";
                _userInput.ServicePassword = "";
            }
            else if (!await UserCanRunServices())
            {
                return;
            }

            _taskCompletionSource.SetResult(null);
        }

        private async Task<bool> UserCanRunServices()
        {
            if (_serviceLogonCheckHelper.CanLogon(Username, Password))
                return true;

            string message = "";
            // A blank username gets PleaseSelectUser whatever the error code. A username with
            // error 1326 gets LogonFailedMessage, one with 1385 gets NoServiceUserErrorMessage,
            // and one with 5 gets UnknownError(5).
            if (string.IsNullOrWhiteSpace(Username))
            {
                message = Translation.PleaseSelectUser;
            }
            else
            {
                int lastError = _serviceLogonCheckHelper.GetLastWin32Error();
                switch (lastError)
                {
                    case ErrorLogonFailure:
                        message = Translation.LogonFailedMessage;
                        break;

                    case ErrorLogonTypeNotGranted:
                        message = Translation.NoServiceUserErrorMessage;
                        break;

                    default:
                        message = Translation.UnknownError(lastError);
                        break;
                }
            }

            var messageInteraction = new MessageInteraction(
                message,
                MessageOptions.OK,
                MessageIcon.Error);

            await _interactionRequest.RaiseAsync(messageInteraction);
            // Returning false makes StartInstallOrUpdate return without completing the step.
            return false;
        }

        private void SelectUser(object obj)
        {
            var result = _directoryObjectPicker.InvokePickUser();
            // When the picker reports no success, Username keeps its previous value.
            if (result.Success) Username = result.Name;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Skipped when the setup is an update, so the account is asked for only on a new
            // install.
            return !_setupStatusProvider.Status.IsUpdate;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;
            // Every call returns the same task, which completes at most once, when ApplyCommand
            // succeeds.
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton() => CloseButtonAction.CloseWithWarning;
    }
}
