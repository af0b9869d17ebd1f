/*
 * Drives the last page after a successful installation. The step returns a task that completes
 * only when the user starts the installed application. Other buttons open the local user guide or
 * a priority support page. ExecuteWorkflowStep stores the user input it receives, and every
 * command reads that input, so the commands assume the step has run first. Two displayed texts are
 * built from the edition name and refreshed whenever the translation changes.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using SystemInterface.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class FinalViewModel : TranslatableViewModelBase<FinalViewTranslation>, IWorkflowViewModel
    {
        /// <summary>
        /// Protected so a derived page can set it before its own work. It stays null until
        /// ExecuteWorkflowStep runs.
        /// </summary>
        protected UserInput UserInput;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IEditionProperties _editionProperties;
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Fixed at false here; a derived page overrides it to show a banner.
        /// </summary>
        virtual public bool ShowBanner { get { return false; } }
        private ISetupStatusProvider _setupStatusProvider;
        private readonly IProcessStarter _processStarter;

        public FinalViewModel(ITranslationUpdater translationUpdater, IUrlOpenCommand urlOpenCommand,
            IPDFCreatorVersionHelper versionHelper, IEditionProperties editionProperties, ISetupStatusProvider setupStatusProvider, IProcessStarter processStarter)
            : base(translationUpdater)
        {
            _setupStatusProvider = setupStatusProvider;
            _processStarter = processStarter;
            _versionHelper = versionHelper;
            _editionProperties = editionProperties;

            UrlOpenCommand = urlOpenCommand;

            StartPDFCreatorCommand = new DelegateCommand(StartPDFCreatorExecute);
            OpenUserGuideCommand = new DelegateCommand(OpenUserGuideExecute);
            // Passing PrioritySupportCanExecute disables the priority support button for editions
            // without a priority support key.
            PrioritySupportCommand = new DelegateCommand(PrioritySupportExecute, PrioritySupportCanExecute);

            // Both texts are computed properties that read the current translation, so they need
            // an explicit change notice when the language switches.
            translationUpdater.TranslationChanged += (sender, args) =>
            {
                RaisePropertyChanged(nameof(StartApplicationText));
                RaisePropertyChanged(nameof(InstalledSuccessfullyText));
            };
        }

        public ICommand StartPDFCreatorCommand { get; private set; }
        public ICommand UrlOpenCommand { get; private set; }
        public ICommand OpenUserGuideCommand { get; private set; }
        public ICommand PrioritySupportCommand { get; private set; }

        public string StartApplicationText
        {
            get { return Translation.GetStartApplication("PDFCreator " + _editionProperties.EditionName); }
        }

        public string InstalledSuccessfullyText
        {
            get { return Translation.GetInstalledSuccessfully("PDFCreator " + _editionProperties.EditionName); }
        }

        /// <summary>
        /// Starts the edition's executable from the chosen install directory without elevation. A
        /// failed start is only logged, and the step completes either way. TrySetResult keeps a
        /// second click from throwing once the task is already done.
        /// </summary>
        private void StartPDFCreatorExecute(object o)
        {
            var pdfCreatorPath = PathSafe.Combine(UserInput.InstallDirectory, _editionProperties.ApplicationFilename);
            try
            {
                _processStarter.StartUnelevated(pdfCreatorPath);
                Logger.Info("User launched " + pdfCreatorPath);
            }
            catch
            {
                Logger.Error("There was an error while launching " + pdfCreatorPath);
            }
            _taskCompletionSource.TrySetResult(null);
        }

        private void OpenUserGuideExecute(object o)
        {
            try
            {
                var manualPath = PathSafe.Combine(UserInput.InstallDirectory, "PDFCreator_english.chm");

                // Only a German language code, in any letter case, picks the German manual; every
                // other code falls back to the English one. Any failure, including a null language
                // code, is silently ignored.
                if (UserInput.LanguageIso2LetterCode.ToLower() == "de")
                {
                    manualPath = PathSafe.Combine(UserInput.InstallDirectory, "PDFCreator_german.chm");
                }

                _processStarter.StartUnelevated(manualPath);
            }
            catch
            {
                // ignored
            }
        }

        private void PrioritySupportExecute(object obj)
        {
            var uri = BuildPrioritySupportUrl(UserInput);

            UrlOpenCommand.Execute(uri);
        }

        /// <summary>
        /// Inserts the edition's support key, the normalized version and the user's license key
        /// directly into the query string of a fixed address.
        /// </summary>
        private string BuildPrioritySupportUrl(UserInput userInput)
        {
            string pdfCreatorVersion = GetNormalizedVersionString();
            string licenseKey = userInput.LicenseKey;
            string edition = _editionProperties.PrioritySupportKey;
            return $"https://go.vendor.example/priority-support?edition={edition}&version={pdfCreatorVersion}&license_key={licenseKey}";
        }

        private string GetNormalizedVersionString()
        {
            // Turns spaces and brackets into underscores, collapses one level of doubled
            // underscores and trims them from both ends. For example, a value such as 5.0.0 (Build
            // 123) becomes 5.0.0_(Build_123), then 5.0.0__Build_123_, then 5.0.0_Build_123_, and
            // finally 5.0.0_Build_123.
            return _versionHelper.FormatWithBuildNumber().Replace(" ", "_").Replace("(", "_").Replace(")", "_").Replace("__", "_").Trim('_');
        }

        private bool PrioritySupportCanExecute(object obj)
        {
            return !string.IsNullOrEmpty(_editionProperties.PrioritySupportKey);
        }

        public bool IsStepRequired(UserInput userInput)
        {
            // Uses the same status test as the error page, inverted.
            return _setupStatusProvider.Status.InstalledSuccessfully();
        }

        public virtual Task ExecuteWorkflowStep(UserInput userInput)
        {
            UserInput = userInput;

            // The returned task completes only through StartPDFCreatorExecute.
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithoutWarning;
        }
    }
}
