/*
 * Lets the user activate a license offline. A syntactically valid key is turned into an activation
 * string, and the answer pasted back is validated into an activation and a license status.
 * Continue is enabled only while that status is valid, and it saves the activation before
 * completing the step's task. The step runs only when offline activation was chosen earlier.
 * ExecuteWorkflowStep must run before the activation string or server answer is used, since it
 * supplies the activator.
 */
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Optional;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class OfflineActivationViewModel : TranslatableViewModelBase<OfflineActivationViewTranslation>, IWorkflowViewModel
    {
        private readonly IInteractionRequest _interactionRequest;
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        /// <summary>
        /// Null until ExecuteWorkflowStep; both OfflineActivationString and LicenseServerAnswer
        /// call into it.
        /// </summary>
        private IOfflineActivator _offlineActivator;
        /// <summary>
        /// A placeholder until ExecuteWorkflowStep replaces it with the workflow's own input, so
        /// later key edits and the offline flag are written to that object.
        /// </summary>
        private UserInput _userInput;
        /// <summary>
        /// Written only by LicenseServerAnswer. An empty answer leaves the previous value in place.
        /// </summary>
        private Option<Activation, LicenseError> _activation;
        private LicenseStatus _licenseStatus;
        private readonly Lock _commandLock = new Lock();
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        public IUrlOpenCommand UrlOpenCommand { get; }

        public ILicenseKeySyntaxChecker LicenseKeySyntaxChecker { get; }

        public OfflineActivationViewModel(ITranslationUpdater translationUpdater,
            ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            IInteractionRequest interactionRequest,
            IUrlOpenCommand urlOpenCommand, ILicenseKeySyntaxChecker licenseKeySyntaxChecker)
            : base(translationUpdater)
        {
            UrlOpenCommand = urlOpenCommand;
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _interactionRequest = interactionRequest;
            LicenseKeySyntaxChecker = licenseKeySyntaxChecker;

            _userInput = new UserInput();
            // Starts invalid with an empty message, so Continue stays disabled until a valid
            // server answer arrives.
            _licenseStatus = new LicenseStatus(false, "", ActivationMethod.Offline);
            // The can-execute check reads the status field. The lock instance is owned here and
            // passed to the command.
            ContinueButtonCommand = new ExclusiveAsyncCommand(ContinueExecute, o => _licenseStatus.LicenseIsValid, _commandLock);
        }

        public ExclusiveAsyncCommand ContinueButtonCommand { get; }

        public string LicenseKey
        {
            get { return _userInput.LicenseKey; }
            set
            {
                // Normalizes before storing, so the getter returns the normalized form.
                // OfflineActivationString is notified too because it is derived from the key.
                _userInput.LicenseKey = LicenseKeySyntaxChecker.NormalizeLicenseKey(value);
                RaisePropertyChanged(nameof(LicenseKey));
                RaisePropertyChanged(nameof(OfflineActivationString));
            }
        }

        public string OfflineActivationString
        {
            get
            {
                // A syntactically invalid key yields an explanatory text instead of an activation
                // string, so the activator is only asked about valid keys.
                if (LicenseKeySyntaxChecker.ValidateLicenseKey(LicenseKey) != ValidationResult.Valid)
                    return Translation.InvalidLicenseKeySyntax;

                // The key is trimmed before building. This line relies on the activator set by
                // ExecuteWorkflowStep.
                return _offlineActivator.BuildOfflineActivationString(LicenseKey.Trim());
            }
        }

        public LicenseStatus LicenseStatus
        {
            get { return _licenseStatus; }
            private set
            {
                _licenseStatus = value;
                RaisePropertyChanged(nameof(LicenseStatus));
            }
        }

        public string LicenseServerAnswer
        {
            set
            {
                // Null or whitespace skips validation and produces an invalid status with a
                // dedicated message.
                if (string.IsNullOrWhiteSpace(value))
                {
                    LicenseStatus = new LicenseStatus(false, Translation.LicenseServerAnswerIsEmpty,
                        ActivationMethod.Offline);
                    return;
                }

                _activation = _offlineActivator.ValidateOfflineActivationString(value);
                // Each non-empty answer replaces the stored activation, and the status is then
                // derived from that new activation or its error.
                LicenseStatus = _licenseStatusHelper.DetermineLicenseStatus(_activation, Translation);
            }
        }

        public bool IsStepRequired(UserInput userInput)
        {
            //Only needed when offline activation has been selected before
            return userInput.OfflineActivationIsEnabled;
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            // Assigned before LicenseKey below. Setting the key raises a change notice for
            // OfflineActivationString, and that property calls the activator.
            _offlineActivator = _licenseCheckerBuilder.GetOfflineActivator(); //always use the latest version of the offline activator
            _userInput = userInput;
            LicenseKey = _userInput.LicenseKey;

            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }

        private async Task ContinueExecute(object o)
        {
            // Set before saving, so the flag stays true on the shared input even when saving fails
            // and the user stays on this page.
            _userInput.UsesOfflineActivation = true;

            if (!await SaveActivationElseNotifyUser())
                return; //Warning should be shown in SaveActivation method

            // SetResult throws if the task is already complete; here it ends the step.
            _taskCompletionSource.SetResult(null);
        }

        private async Task<bool> SaveActivationElseNotifyUser()
        {
            try
            {
                // MatchSome runs the save only when an activation is present. With an error value
                // nothing is saved, and the method still returns true.
                _activation.MatchSome(a => _offlineActivator.SaveActivation(a));
            }
            catch (Exception ex)
            {
                // Any exception from saving is shown with its message and reported as false, which
                // keeps the step open for another attempt.
                var msg = new MessageInteraction(Translation.RetrySavingActivation + Environment.NewLine + Environment.NewLine + ex.Message,
                    MessageOptions.OK, MessageIcon.Error);
                await _interactionRequest.RaiseAsync(msg);
                return false;
            }

            return true;
        }
    }
}
