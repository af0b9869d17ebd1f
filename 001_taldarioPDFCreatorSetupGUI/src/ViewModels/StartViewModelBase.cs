/*
 * Start screen of the setup workflow, where the user picks language, install directory, components
 * and license key. All of these are stored in a shared UserInput object. ExecuteWorkflowStep takes
 * that object, pushes its values through the property setters in Init, and returns a task that
 * StartInstall completes only after the license check, the directory access check and, if needed,
 * a confirmation have passed. Changing the license key, proxy settings or language re-runs the
 * license check and updates LicenseStatus. The exclusive commands share one lock so they cannot
 * overlap. On load, an update check runs that is cancelled as soon as the step completes.
 */
using NLog;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;
using taldario.Obsidian;
using taldario.Obsidian.Interaction.DialogInteractions;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using SystemInterface;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public abstract class StartViewModelBase<T> : TranslatableViewModelBase<T>, IWorkflowViewModel where T : StartViewTranslation, new()
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Used both to normalize keys entered in LicenseKey and to validate their syntax before
        /// any activation is attempted.
        /// </summary>
        private readonly LicenseKeySyntaxChecker _licenseKeySyntaxChecker = new LicenseKeySyntaxChecker();
        /// <summary>
        /// Replaced by ExecuteWorkflowStep with the workflow's object; every bound property reads
        /// from and writes to it, so the choices flow on to later steps.
        /// </summary>
        private UserInput _userInput = new UserInput();
        private readonly IEditionProperties _editionProperties;
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        /// <summary>
        /// Stays null until UpdateLicenseChecker runs with the license check enabled; while null,
        /// CheckLicenseKey does nothing.
        /// </summary>
        private ILicenseChecker _licenseChecker;
        /// <summary>
        /// Result of the last online activation; FinalLicenseCheck saves it when it holds an
        /// activation.
        /// </summary>
        private Option<Activation, LicenseError> _activation;
        private readonly ITranslationHelper _translationHelper;
        private readonly IInteractionInvoker _interactionInvoker;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IUpdateManager _updateManager;
        private readonly IEnvironment _environment;
        public IAsyncCommand StartInstallCommand { get; }
        private readonly IInteractionRequest _interactionRequest;
        private readonly IBannerManagerFactory _bannerManagerFactory;
        public IAsyncCommand ProxySettingsCommand { get; }
        public ICommand SelectInstallDirectoryCommand { get; }
        public ICommand ToggleAdvancedOptionsCommand { get; }
        public AsyncCommand CheckLicenseKeyCommand { get; }
        public ICommand UrlOpenCommand { get; }
        public ICommand ShowLicenseCommand { get; }
        public bool ExpandAdvancedOptions { get; set; }
        public bool ShowPdfArchitect { get; }
        public bool InstallPDFCreator { get; set; } = true;
        public bool ShowHotFolder => _editionProperties.OfferHotFolder;
        public bool ShowImages2Pdf => _editionProperties.OfferImages2Pdf;
        public bool ShowProxyConfig => _editionProperties.ShowProxyConfig;
        public string LanguageOnlyInApplication { get; set; } = "";
        public bool IsLanguageOnlyInApplication { get; set; } = true;
        public bool ShowOfflineActivationCheckBox { get; set; } = true;
        public bool LicenseCheckIsEnabled { get; }
        public string GetLicenseUrl => _editionProperties.GetLicenseUrl;

        public bool IsUpdate => _setupStatusProvider.Status.IsUpdate;

        /// <summary>
        /// Completed by StartInstall; its task is what ExecuteWorkflowStep returns, and completing
        /// it also cancels the background update check.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

        /// <summary>
        /// Shared by the license view, proxy settings and install commands, so only one of them can
        /// run at a time.
        /// </summary>
        private readonly Lock _commandLock = new Lock();

        public StartViewModelBase(IEditionProperties editionProperties, ITranslationUpdater translationUpdater, ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder, IInteractionRequest interactionRequest, IInteractionInvoker interactionInvoker,
            IPdfArchitectTool architectTool, ILicenseStatusHelper licenseStatusHelper, IUrlOpenCommand urlOpenCommand, IUpdateManager updateManager,
            IEnvironment environment, ISetupStatusProvider setupStatusProvider, IInstallDirectoryHelper installDirectoryHelper,
            IBannerManagerFactory bannerManagerFactory, ShowLicenseCommand showLicenseCommand)
            : base(translationUpdater)
        {
            _editionProperties = editionProperties;
            _translationHelper = translationHelper;
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _interactionRequest = interactionRequest;
            _interactionInvoker = interactionInvoker;
            _licenseStatusHelper = licenseStatusHelper;
            _setupStatusProvider = setupStatusProvider;
            _installDirectoryHelper = installDirectoryHelper;
            _bannerManagerFactory = bannerManagerFactory;
            _updateManager = updateManager;
            _environment = environment;
            // Architect is offered only when the edition allows it and its latest version is not
            // already installed.
            ShowPdfArchitect = _editionProperties.OfferPdfArchitect && !architectTool.LatestVersionIsInstalled();

            UrlOpenCommand = urlOpenCommand;

            ShowLicenseCommand = showLicenseCommand.ToExclusive(_commandLock);
            ToggleAdvancedOptionsCommand = new DelegateCommand(ToggleAdvancedOptionsExecute);
            SelectInstallDirectoryCommand = new DelegateCommand(SelectInstallDirectoryCommandExecute);
            ProxySettingsCommand = new ExclusiveAsyncCommand(ProxySettingsExecute, _commandLock);
            CheckLicenseKeyCommand = new AsyncCommand(CheckLicenseKey);
            StartInstallCommand = new ExclusiveAsyncCommand(StartInstall, _commandLock);
            Languages = _translationHelper.GetAvailableLanguages();
            // An empty checker builder disables license checks. For server editions this result is
            // overridden: the check is enabled exactly when offline activation is off, and the
            // offline checkbox is hidden.
            LicenseCheckIsEnabled = !(_licenseCheckerBuilder is EmptyLicenseCheckerBuilder);
            if (editionProperties is ServerEditionProperties)
            {
                ShowOfflineActivationCheckBox = false;
                LicenseCheckIsEnabled = !((ServerEditionProperties)editionProperties).OfflineActivation;
            }
            LicenseStatus = new LicenseStatus(valid: false, Translation.PleaseEnterLicenseKey);
        }

        public string CurrentLanguage
        {
            get { return _translationHelper.CurrentLanguage.NativeName; }
            set
            {
                // Switches the UI language and records its ISO code in UserInput; when the
                // language exists only in the application, not in the setup, the hint text and
                // flag are set so the view can show it.
                _translationHelper.SetLanguage(value);
                _userInput.LanguageIso2LetterCode = _translationHelper.CurrentLanguage.Iso2;

                IsLanguageOnlyInApplication = !_translationHelper.CurrentLanguage.IsAvailable;
                LanguageOnlyInApplication = string.Format(Translation.LanguageNotInSetup, _translationHelper.CurrentLanguage.CommonName);

                RaisePropertyChanged("LanguageOnlyInApplication");
                RaisePropertyChanged("IsLanguageOnlyInApplication");
                RaisePropertyChanged("CurrentLanguage");

                // Banners for the new language are loaded in the background so that later screens
                // do not wait for them.
                PreLoadBanners(_userInput.LanguageIso2LetterCode);
            }
        }

        public IEnumerable<Language> Languages { get; private set; }

        public bool DesktopShortcutIsSelected
        {
            get { return _userInput.DesktopShortcutIsSelected; }
            set
            {
                _userInput.DesktopShortcutIsSelected = value;
                RaisePropertyChanged("DesktopShortcutIsSelected");
            }
        }

        public string InstallDirectory
        {
            get { return _userInput.InstallDirectory; }
            set
            {
                // The chosen path goes through the helper before it is stored, so the stored
                // directory may differ from what the user picked.
                _userInput.InstallDirectory = _installDirectoryHelper.EnsurePDFCreatorFolder(value);
                RaisePropertyChanged("InstallDirectory");
            }
        }

        public string InstallButtonText
        {
            get
            {
                if (IsUpdate)
                    return Translation.Update;
                else
                    return Translation.Install;
            }
        }

        public string LicenseKey
        {
            get
            {
                return _userInput.LicenseKey;
            }
            set
            {
                // Normalizing before the comparison means re-entering the same key does nothing; a
                // real change triggers a new check.
                value = _licenseKeySyntaxChecker.NormalizeLicenseKey(value);

                if (_userInput.LicenseKey == value)
                    return;

                _userInput.LicenseKey = value;

                // The async check is started but not awaited, so LicenseStatus changes later,
                // first to "checking" and then to the result.
                CheckLicenseKeyCommand.Execute(null);

                RaisePropertyChanged("LicenseKey");
            }
        }

        public bool PdfArchitectIsSelected
        {
            get { return _userInput.PdfArchitectIsSelected; }
            set
            {
                _userInput.PdfArchitectIsSelected = value;
                RaisePropertyChanged("PdfArchitectIsSelected");
            }
        }

        public bool Images2PdfIsSelected
        {
            get { return _userInput.Images2PdfIsSelected; }
            set
            {
                _userInput.Images2PdfIsSelected = value;
                RaisePropertyChanged("Images2PdfIsSelected");
            }
        }

        public bool HotFolderIsSelected
        {
            get { return _userInput.HotFolderIsSelected; }
            set
            {
                _userInput.HotFolderIsSelected = value;
                RaisePropertyChanged("HotFolderIsSelected");
            }
        }

        private void UpdateLicenseChecker(UserInput userInput)
        {
            if (!LicenseCheckIsEnabled)
                return;

            // The checker is rebuilt from the current proxy settings, so it must be refreshed
            // whenever they change.
            _licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings);
        }

        private void SelectInstallDirectoryCommandExecute(object obj)
        {
            FolderBrowserInteraction folderBrowserInteraction = new FolderBrowserInteraction();
            folderBrowserInteraction.Description = Translation.SelectSetupInstallDirectory;
            // The dialog starts at the current directory, and its result is applied through the
            // InstallDirectory setter so the helper can adjust it.
            folderBrowserInteraction.SelectedPath = InstallDirectory;

            _interactionInvoker.Invoke(folderBrowserInteraction);

            if (folderBrowserInteraction.Success)
                InstallDirectory = folderBrowserInteraction.SelectedPath;
        }

        private async Task ProxySettingsExecute(object obj)
        {
            ProxySettingsInteraction proxySettingsInteraction = new ProxySettingsInteraction(
                _userInput.ProxySettings.ProxyAddress,
                _userInput.ProxySettings.ProxyUsername,
                _userInput.ProxySettings.ProxyPassword);
            await _interactionRequest.RaiseAsync(proxySettingsInteraction);

            if (proxySettingsInteraction.Success)
            {
                _userInput.ProxySettings.ProxyAddress = proxySettingsInteraction.Address;
                Logger.Debug("User entered proxy address: " + _userInput.ProxySettings.ProxyAddress);
                _userInput.ProxySettings.ProxyUsername = proxySettingsInteraction.Username;
                _userInput.ProxySettings.ProxyPassword = proxySettingsInteraction.Password;

                // Because the checker depends on the proxy, it is rebuilt and the key is checked
                // again with the new connection settings.
                UpdateLicenseChecker(_userInput);
                CheckLicenseKeyCommand.Execute(null);
            }
        }

        /// <summary>
        /// The checks run in order (license, directory access, then confirmation when PDFCreator
        /// itself is deselected), and any failure returns without completing the step, leaving the
        /// user on this screen.
        /// </summary>
        private async Task StartInstall(object o)
        {
            if (!await FinalLicenseCheck())
                return; // License check is not ok => don't continue installation
            if (!await CheckInstallPathAccess())
                return; // Install path is not ok => don't continue installation

            if (!InstallPDFCreator)
            {
                if (!await QueryInstallPdfCreator())
                    return; // Don't install => don't continue installation
            }

            _taskCompletionSource.SetResult(null);
        }

        private async Task<bool> QueryInstallPdfCreator()
        {
            var pdfCreatorNotSelected = new MessageInteraction(Translation.InstallPdfCreatorInfo,
                MessageOptions.YesNo, MessageIcon.Info);

            await _interactionRequest.RaiseAsync(pdfCreatorNotSelected);

            return pdfCreatorNotSelected.Response == MessageResponse.Yes;
        }

        private async Task<bool> FinalLicenseCheck()
        {
            // Offline activation and disabled license checks skip validation entirely and let
            // installation go on.
            if (OfflineActivationIsEnabled || !LicenseCheckIsEnabled)
            {
                return true;
            }

            if (!LicenseStatus.LicenseIsValid)
            {
                Logger.Error("License is invalid: " + LicenseStatus.StatusString);
                var licenseInvalid = new MessageInteraction(Translation.LicenseActivationFailed, MessageOptions.OK,
                    MessageIcon.Warning);
                await _interactionRequest.RaiseAsync(licenseInvalid);
                return false;
            }
            try
            {
                // MatchSome saves only when the last activation produced a value; an error there
                // blocks installation and shows the exception message.
                _activation.MatchSome(a => _licenseChecker.SaveActivation(a));
            }
            catch (Exception ex)
            {
                Logger.Error("Error saving activation: " + ex.Message);

                var errorHappened = new MessageInteraction(Translation.RetrySavingActivation + Environment.NewLine + Environment.NewLine + ex.Message,
                    MessageOptions.OK, MessageIcon.Error);
                _interactionRequest.Raise(errorHappened);
                return false;
            }
            return true;
        }

        private async Task<bool> CheckInstallPathAccess()
        {
            if (_installDirectoryHelper.CheckAccess(InstallDirectory))
                return true;

            var missingAccessMessage = new MessageInteraction(Translation.NoAccessToPath, MessageOptions.OK, MessageIcon.Error);
            await _interactionRequest.RaiseAsync(missingAccessMessage);
            // Expanding the advanced options reveals the directory field, so the user can pick
            // another path.
            ExpandAdvancedOptions = true;
            RaisePropertyChanged("ExpandAdvancedOptions");
            return false;
        }

        public bool OfflineActivationIsEnabled
        {
            get { return _userInput.OfflineActivationIsEnabled; }
            set
            {
                _userInput.OfflineActivationIsEnabled = value;
                RaisePropertyChanged("OfflineActivationIsEnabled");
                RaisePropertyChanged("InstallButtonText");
            }
        }

        /// <summary>
        /// Works through the key in stages, each of which can stop it: no checker, empty key, bad
        /// syntax, then offline mode, which stops after the syntax check. Only then does it contact
        /// the license service, on a thread-pool thread, and map the result to a status.
        /// </summary>
        private async Task CheckLicenseKey(object o)
        {
            if (_licenseChecker == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(LicenseKey))
            {
                LicenseStatus = new LicenseStatus(false, Translation.PleaseEnterLicenseKey);
                return;
            }

            if (_licenseKeySyntaxChecker.ValidateLicenseKey(LicenseKey) != ValidationResult.Valid)
            {
                LicenseStatus = new LicenseStatus(false, Translation.InvalidLicenseKeySyntax);
                return;
            }

            if (OfflineActivationIsEnabled)
            {
                return;
            }

            LicenseStatus = new LicenseStatus(false, Translation.CheckingLicenseKey);
            _activation = await Task.Run(() => _licenseChecker.ActivateWithKey(LicenseKey));
            LicenseStatus = _licenseStatusHelper.DetermineLicenseStatus(_activation, Translation);
        }

        private LicenseStatus _licenseStatus;

        public LicenseStatus LicenseStatus
        {
            get { return _licenseStatus; }
            private set
            {
                _licenseStatus = value;
                RaisePropertyChanged("LicenseStatus");
            }
        }

        private void ToggleAdvancedOptionsExecute(object obj)
        {
            ExpandAdvancedOptions = !ExpandAdvancedOptions;
            RaisePropertyChanged("ExpandAdvancedOptions");

            if (ExpandAdvancedOptions)
                _userInput.UserOpenedAdvancedSettings = true;
        }

        /// <summary>
        /// The workflow calls this to run the step; for server editions, offline activation is
        /// forced from the edition properties before Init copies it into the view.
        /// </summary>
        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;

            if (_editionProperties is ServerEditionProperties)
            {
                _userInput.OfflineActivationIsEnabled = ((ServerEditionProperties)_editionProperties).OfflineActivation;
            }

            // Init goes through the property setters, so each value raises change notifications
            // and passes through the same normalization as user input.
            Init();

            return _taskCompletionSource.Task;
        }

        /// <summary>
        /// The start screen is never skipped, whatever the user input is.
        /// </summary>
        public bool IsStepRequired(UserInput userInput)
        {
            return true;
        }

        private void Init()
        {
            // The stored ISO code is passed to the language setter, which then records the ISO
            // code of the language actually selected.
            CurrentLanguage = _userInput.LanguageIso2LetterCode;
            InstallDirectory = _userInput.InstallDirectory;
            DesktopShortcutIsSelected = _userInput.DesktopShortcutIsSelected;
            PdfArchitectIsSelected = _userInput.PdfArchitectIsSelected;
            HotFolderIsSelected = _userInput.HotFolderIsSelected;
            Images2PdfIsSelected = _userInput.Images2PdfIsSelected;
            OfflineActivationIsEnabled = _userInput.OfflineActivationIsEnabled;
            RaisePropertyChanged("IsUpdate");

            if (LicenseCheckIsEnabled)
            {
                UpdateLicenseChecker(_userInput);
                // A previously saved key is used only when none was given; with no saved key it
                // becomes an empty string.
                if (string.IsNullOrWhiteSpace(_userInput.LicenseKey))
                    _userInput.LicenseKey = _licenseChecker.GetSavedLicenseKey().ValueOr("");
                ReEvaluateLicenseKey();
            }
        }

        private void ReEvaluateLicenseKey()
        {
            if (!LicenseCheckIsEnabled)
                return;

            var key = _userInput.LicenseKey;
            // The placeholder defeats the equality shortcut in the LicenseKey setter. For a stored
            // key "K", assigning "K" directly would return early, but after the placeholder the
            // setter sees a change and re-runs the check; an empty key then yields the "please
            // enter" status.
            _userInput.LicenseKey = "   "; // any value that is not the current license key
            LicenseKey = key;
        }

        private void PreLoadBanners(string language)
        {
            // Runs in the background and is not awaited; the result is not used here.
            Task.Run(() => { var bannerManager = _bannerManagerFactory.BuildBannerManager(language); bannerManager.LoadBanners(); });
        }

        public CloseButtonAction CloseButton()
        {
            // Closing the start screen always goes through a warning.
            return CloseButtonAction.CloseWithWarning;
        }

        public async Task StartView_OnLoaded()
        {
            // The background task cancels this token once the step completes, so an update check
            // still running at that point is cancelled.
            var cancellationTokenSource = new CancellationTokenSource();
#pragma warning disable CS4014
            // We use a second task in the background from whom we don't need any results
            Task.Run(async () =>
            {
                await _taskCompletionSource.Task;
                cancellationTokenSource.Cancel();
            });
#pragma warning restore CS4014

            if (await _updateManager.CheckAndMaybeInstallUpdate(cancellationTokenSource.Token))
            {
                Logger.Debug("Update was launched");
                // A launched update ends this setup process with exit code 0.
                _environment.Exit(0);
            }
        }

        protected override void OnTranslationChanged()
        {
            // Refreshes the button text and re-checks the key, so the status text appears in the
            // new language.
            RaisePropertyChanged("InstallButtonText");
            ReEvaluateLicenseKey();
        }
    }
}
