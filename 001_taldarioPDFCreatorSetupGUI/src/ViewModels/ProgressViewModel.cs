/*
 * Runs the install step of the setup workflow and shows its progress while it runs.
 * ExecuteWorkflowStep keeps the user input, hooks the runner's action and progress events to
 * CurrentActionName, Progress and ProgressTotal, and then starts RunInstall. It waits until both
 * the install and MinimumDisplayTimeTask have ended. RunInstall copies the runner's result into
 * the shared setup status, marks that status completed and shows a full bar.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ProgressViewModel : TranslatableViewModelBase<ProgressViewTranslation>, IWorkflowViewModel
    {
        private readonly ISetupRunner _setupRunner;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private int _progress;
        private int _progressTotal;
        private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();
        /// <summary>
        /// Defaults to a task that has already finished, so the step waits only for the install; a
        /// subclass can override it to keep the view on screen longer.
        /// </summary>
        public virtual Task MinimumDisplayTimeTask { get; } = Task.CompletedTask;
        public virtual bool ShowAdPanel { get; set; }

        public bool IsRunning { get; private set; } = true;
        private UserInput _userInput;

        public ProgressViewModel(ITranslationUpdater translationUpdater,
            ISetupRunner setupRunner, ISetupStatusProvider setupStatusProvider) : base(translationUpdater)
        {
            _setupRunner = setupRunner;
            _setupStatusProvider = setupStatusProvider;
        }

        private string _currentActionName = "";

        public string CurrentActionName
        {
            get { return _currentActionName; }
            set { SetProperty(ref _currentActionName, value); }
        }

        public int Progress
        {
            get { return _progress; }
            private set { SetProperty(ref _progress, value); }
        }

        public int ProgressTotal
        {
            get { return _progressTotal; }
            set { SetProperty(ref _progressTotal, value); }
        }

        /// <summary>
        /// Returns true, so the progress step runs for every user input.
        /// </summary>
        public bool IsStepRequired(UserInput userInput)
        {
            return true;
        }

        public virtual async Task ExecuteWorkflowStep(UserInput userInput)
        {
            _userInput = userInput;
            // Each handler writes through a property setter that calls SetProperty, so a bound
            // view sees the runner's action text and progress values as they change.
            _setupRunner.CurrentActionChanged += (sender, action) => CurrentActionName = action;
            _setupRunner.ProgressPercentageChanged += (sender, progress) =>
            {
                Progress = progress.Current;
                ProgressTotal = progress.Total;
            };

            var installerTask = RunInstall();
            // WhenAll ends with the slower of the two tasks: an install of 2 s with a minimum of 5
            // s keeps the step open for 5 s.
            await Task.WhenAll(installerTask, MinimumDisplayTimeTask);
        }

        public CloseButtonAction CloseButton() => CloseButtonAction.Hidden;

        private async Task RunInstall()
        {
            var status = _setupStatusProvider.Status;
            // The result fields are written only after the runner's await returns, so if
            // RunInstall throws, ExitReason stays Unknown.
            status.ExitReason = ExitReason.Unknown;

            var result = await _setupRunner.RunInstall(_userInput);

            status.MsiExitCode = result.ExitCode;
            status.ExitReason = result.ExitReason;
            status.Result = result.SetupResult;

            status.IsCompleted = true;
            // Fills the bar even when the last progress event reported less than the total, for
            // example 97 of 100 becomes 100 of 100.
            Progress = ProgressTotal;
            CurrentActionName = Translation.PleaseWait;

            _taskCompletionSource.SetResult(null);
        }
    }
}
