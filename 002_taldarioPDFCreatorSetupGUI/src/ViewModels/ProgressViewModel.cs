/*
 * Drives the install step of the setup workflow and mirrors its progress for the view.
 * ExecuteWorkflowStep subscribes to the setup runner's action and progress events, so
 * CurrentActionName, Progress and ProgressTotal follow the runner while it works. RunInstall then
 * awaits the runner and copies its exit code, exit reason and result into the shared setup status.
 * The step ends only when both the install and MinimumDisplayTimeTask have finished.
 */
using NLog;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Enums;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Enums;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ProgressViewModel : TranslatableViewModelBase<ProgressViewTranslation>, IWorkflowViewModel
    {
        private UserInput _userInput;
        public virtual bool ShowAdPanel { get; set; }

        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        /// <summary>
        /// Already completed by default, so the step waits only for the install unless a subclass
        /// overrides this with a longer task.
        /// </summary>
        public virtual Task MinimumDisplayTimeTask { get; } = Task.CompletedTask;

        private readonly ISetupRunner _setupRunner;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public bool IsRunning { get; private set; } = true;

        private string _currentActionName = "";

        public ProgressViewModel(ITranslationUpdater translationUpdater, ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider) : base(translationUpdater)
        {
            _setupRunner = setupRunner;
            _setupStatusProvider = setupStatusProvider;
        }

        public string CurrentActionName
        {
            get => _currentActionName;
            set => SetProperty(ref _currentActionName, value);
        }

        private int _progress;

        public int Progress
        {
            get => _progress;
            private set => SetProperty(ref _progress, value);
        }

        private int _progressTotal;

        public int ProgressTotal
        {
            get => _progressTotal;
            set => SetProperty(ref _progressTotal, value);
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return true;
        }

        public virtual async Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;

            // The handlers are added on every call and never removed, so calling this twice on one
            // instance makes each event update the properties twice.
            _setupRunner.CurrentActionChanged += (sender, action) =>
            {
                CurrentActionName = action;
            };

            _setupRunner.ProgressPercentageChanged += (sender, progress) =>
            {
                Progress = progress.Current;
                ProgressTotal = progress.Total;
            };

            var runInstallTask = RunInstall();

            // The install is started before awaiting, so it runs alongside the minimum display
            // time rather than after it.
            await Task.WhenAll(runInstallTask, MinimumDisplayTimeTask);
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.Hidden;
        }

        private async Task RunInstall()
        {
            var status = _setupStatusProvider.Status;

            // Set before the await: if RunInstall on the runner throws, the status keeps
            // ExitReason.Unknown and IsCompleted stays false.
            status.ExitReason = ExitReason.Unknown;
            var installResult = await _setupRunner.RunInstall(_userInput);
            status.MsiExitCode = installResult.ExitCode;
            status.ExitReason = installResult.ExitReason;
            status.Result = installResult.SetupResult;
            status.IsCompleted = true;

            // Forces a full bar whatever was last reported, e.g. a last event of 80 of 100 still
            // ends at 100 of 100.
            Progress = ProgressTotal;

            CurrentActionName = Translation.PleaseWait;

            // SetResult succeeds only once per instance, so a second RunInstall on the same view
            // model would throw here.
            _taskCompletionSource.SetResult(null);
        }
    }
}
