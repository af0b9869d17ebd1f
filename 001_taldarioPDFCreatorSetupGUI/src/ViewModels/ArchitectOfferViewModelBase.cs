using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;
using System.Windows.Input;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Offers PDF Architect once more when it was not selected on the start page and its latest
    /// version is not installed. Install selects it for this setup run, Skip leaves it out; the
    /// answer is recorded for the install check.
    /// </summary>
    public abstract class ArchitectOfferViewModelBase<T> : TranslatableViewModelBase<T>, IWorkflowViewModel where T : ITranslatable, new()
    {
        private readonly IPdfArchitectTool _architectTool;
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        private UserInput _userInput;

        protected ArchitectOfferViewModelBase(ITranslationUpdater translationUpdater, IPdfArchitectTool architectTool)
            : base(translationUpdater)
        {
            _architectTool = architectTool;
            InstallCommand = new DelegateCommand(o => Finish(true));
            SkipCommand = new DelegateCommand(o => Finish(false));
        }

        public ICommand InstallCommand { get; }
        public ICommand SkipCommand { get; }

        public bool IsStepRequired(UserInput userInput)
        {
            return !userInput.PdfArchitectIsSelected && !_architectTool.LatestVersionIsInstalled();
        }

        public Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;
            return _taskCompletionSource.Task;
        }

        public CloseButtonAction CloseButton() => CloseButtonAction.CloseWithWarning;

        private void Finish(bool install)
        {
            _userInput.PdfArchitectIsSelected = install;
            _userInput.PdfArchitectSecondChanceSelection = install ? PdfArchitectSecondChance.Accepted : PdfArchitectSecondChance.Declined;
            _taskCompletionSource.TrySetResult(null);
        }
    }
}
