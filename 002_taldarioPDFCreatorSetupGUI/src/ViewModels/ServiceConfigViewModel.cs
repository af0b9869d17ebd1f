/*
 * Lets the user choose the account the installed services run under, either the system account or
 * a named user with a password. The two concrete classes differ only in the translation type they
 * hand to the generic base. Username and Password are written straight into the workflow's
 * UserInput, and the Apply command checks the account before the step may finish. The step is
 * skipped for updates and otherwise waits on a completion source that only a successful check
 * resolves.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Enums;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Enums;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    using System.Runtime.InteropServices;

    // ReSharper disable once UnusedType.Global Specified as view model in start view 
    public class ServiceConfigViewModelTerminalServer : ServiceConfigViewModelBase<ServiceConfigViewTranslationTerminalServer>
    {
        public ServiceConfigViewModelTerminalServer(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater, directoryObjectPicker, interactionRequest, serviceLogonCheckHelper, setupStatusProvider)
        {
        }
    }

    // ReSharper disable once UnusedType.Global Specified as view model in start view 
    public class ServiceConfigViewModelServer : ServiceConfigViewModelBase<ServiceConfigViewTranslationServer>
    {
        public ServiceConfigViewModelServer(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater, directoryObjectPicker, interactionRequest, serviceLogonCheckHelper, setupStatusProvider)
        {
        }
    }

    /// <summary>
    /// T supplies the translated texts; the new() constraint lets the translatable base create its
    /// own instance.
    /// </summary>
    public abstract class ServiceConfigViewModelBase<T> : TranslatableViewModelBase<T>, IWorkflowViewModel where T : ServiceConfigViewTranslation, new()
    {
        internal static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IDirectoryObjectPicker _directoryObjectPicker;
        private readonly DelegateCommand _setUserCommand;
        private readonly ExclusiveAsyncCommand _applyCommand;
        /// <summary>
        /// A placeholder so Username and Password have somewhere to go before ExecuteWorkflowStep
        /// swaps in the shared UserInput.
        /// </summary>
        private UserInput _userInput = new UserInput();

        private bool _userSelectionEnabled;
        private readonly IInteractionRequest _interactionRequest;
        private IServiceLogonCheckHelper _serviceLogonCheckHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        /// <summary>
        /// Resolved only by a successful Apply; the task returned by ExecuteWorkflowStep waits on
        /// it.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public ServiceConfigViewModelBase(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider)
            : base(translationUpdater)
        {
            _directoryObjectPicker = directoryObjectPicker;
            _interactionRequest = interactionRequest;
            _setUserCommand = new DelegateCommand(SelectUser);
            // _commandLock is declared further down, but field initializers run before the
            // constructor body, so it is already set here.
            _applyCommand = new ExclusiveAsyncCommand(StartInstallOrUpdate, _commandLock);
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            _setupStatusProvider = setupStatusProvider;
        }

        public ICommand SetUserCommand => _setUserCommand;

        public ICommand ApplyCommand => _applyCommand;

        private bool _useSystemAccount = true;

        private readonly Lock _commandLock = new Lock();

        public bool UseSystemAccount
        {
            get => _useSystemAccount;
            set
            {
                // Either direction clears Username, so switching back to the system account
                // discards a picked user; Password is left as it was.
                UserSelectionEnabled = !value;
                Username = "";
                SetProperty(ref _useSystemAccount, value);
                if (UserSelectionEnabled)
                    Logger.Info("User selection was enabled for service config");
            }
        }

        public bool UserSelectionEnabled
        {
            get => _userSelectionEnabled;
            set => SetProperty(ref _userSelectionEnabled, value);
        }

        public string Username
        {
            get => _userInput.ServiceUsername;
            set
            {
                _userInput.ServiceUsername = value;
                RaisePropertyChanged(nameof(Username));
            }
        }

        public string Password
        {
            get => _userInput.ServicePassword;
            set
            {
                _userInput.ServicePassword = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        private async Task StartInstallOrUpdate(object obj)
        {
            // When the check fails, the source stays unresolved, so the step keeps waiting and the
            // user can correct the input and press Apply again.
            if (await UserCanRunServices())
                _taskCompletionSource.SetResult(null);
        }

        private async Task<bool> UserCanRunServices()
        {
            // The system account needs no credentials check.
            if (UseSystemAccount)
                return true;
            if (_serviceLogonCheckHelper.CanLogon(Username, Password))
                return true;
            // Read right after CanLogon so that no other call can overwrite the last Win32 error
            // first.
            var errorCode = Marshal.GetLastWin32Error();
            string messageString = "";
            // Two codes get dedicated messages; any other code, 0 included, goes to UnknownError
            // with the number.
            switch (errorCode)
            {
                case 1326:
                    messageString = Translation.LogonFailedMessage;
                    break;

                case 1385:
                    messageString = Translation.NoServiceUserErrorMessage;
                    break;

                default:
                    messageString = Translation.UnknownError(errorCode);
                    break;
            }

            var message = new MessageInteraction(messageString, MessageOptions.OK, MessageIcon.Error);
            // The error dialog is awaited before returning false, so Apply finishes only after the
            // user has closed it.
            await _interactionRequest.RaiseAsync(message);
            return false;
        }

        private void SelectUser(object obj)
        {
            var result = _directoryObjectPicker.InvokePickUser();

            // If the picker is cancelled or fails, the current Username stays as it was.
            if (!result.Success)
                return;

            Username = result.Name;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Updates keep the existing service configuration, so this page appears only for new
            // installs.
            return !_setupStatusProvider.Status.IsUpdate;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;
            return _taskCompletionSource.Task;
        }

        /// <summary>
        /// Closing here is allowed, but only after a warning.
        /// </summary>
        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }
    }
}
