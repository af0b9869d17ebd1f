/*
 * Holds the setup back while any program from a fixed list is detected through its named mutex,
 * held somewhere other than the current thread. The step is required only when such a mutex is
 * found. Executing it polls on a worker thread until no listed mutex remains. Each pass shuts down
 * the standby process, shows which program is blocking, and waits briefly for that program.
 */
using NLog;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using ProjectConstants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class CheckForRunningAppsViewModel : TranslatableViewModelBase<CheckForRunningAppsTranslations>, IWorkflowViewModel
    {
        private readonly IMutexHelper _mutexHelper;
        private readonly IPDFCreatorStandbyHelper _pdfCreatorStandbyHelper;
        private string _warningMessage;
        private readonly List<MutexName> _mutexList;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public CheckForRunningAppsViewModel(ITranslationUpdater translationUpdater,
            IMutexHelper mutexHelper, IPDFCreatorStandbyHelper pdfCreatorStandbyHelper) : base(translationUpdater)
        {
            _mutexHelper = mutexHelper;

            // Copies the known program mutexes once. Every check in this class walks this list in
            // its stored order, so the first running entry decides which warning is shown.
            _mutexList = MutexNames.KnownProgramMutex.ToList();
            _pdfCreatorStandbyHelper = pdfCreatorStandbyHelper;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return IsOtherAppRunning();
        }

        private bool IsOtherAppRunning()
        {
            _logger.Debug("Checking if any setup blocking applications are running");
            // Any stops at the first mutex found, so the step is required as soon as one listed
            // program is running.
            return _mutexList.Any(m => _mutexHelper.ExistsInOtherThread(m.Mutex));
        }

        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                _warningMessage = value;
                RaisePropertyChanged(nameof(WarningMessage));
            }
        }

        private async Task CheckForRunningApps()
        {
            // Task.Run keeps the blocking waits off the caller's thread. The returned task
            // completes only when a full pass finds no listed mutex.
            await Task.Run(() =>
            {
                // Each pass first gives the standby process one second to shut down, then rechecks
                // the list. The loop exits only when WaitForRunningApps returns false.
                do
                {
                    //PDFCreatorStandby does not always exit when PDFCreator exits, because it is in StandbyMode
                    //Because of this, it needs an extra shutdown
                    if (_mutexHelper.ExistsInOtherThread(MutexNames.PdfCreatorStandby.Mutex))
                        _pdfCreatorStandbyHelper.Shutdown(TimeSpan.FromSeconds(1));
                } while (WaitForRunningApps(_mutexList));
            });
        }

        /// <summary>
        /// Reports the first running program and waits for it for at most one second, then returns
        /// true so the caller rescans from the top. For example, if two listed programs run, the
        /// first in the list is shown until it closes, then the second. Returns false only when
        /// none is found, which includes an empty list.
        /// </summary>
        private bool WaitForRunningApps(List<MutexName> mutexList)
        {
            foreach (var mutexName in mutexList)
            {
                if (_mutexHelper.ExistsInOtherThread(mutexName.Mutex))
                {
                    // The installer mutex gets its own message. Every other entry is named through
                    // its DisplayName.
                    if (mutexName.Mutex == MutexNames.Msi.Mutex)
                        WarningMessage = Translation.MsiIsRunning;
                    else
                        WarningMessage = Translation.FormatAppIsRunning(mutexName.DisplayName);

                    _logger.Info("Waiting for application with mutex to close: " + mutexName.Mutex);

                    // The wait result is ignored. Returning true after at most one second lets the
                    // caller recheck every mutex, including one that started in the meantime.
                    _mutexHelper.WaitForMutex(mutexName.Mutex, TimeSpan.FromSeconds(1));
                    return true;
                }
            }

            return false;
        }

        public async Task ExecuteWorkflowStep(UserInput userInput)
        {
            await CheckForRunningApps();
        }

        public CloseButtonAction CloseButton()
        {
            return CloseButtonAction.CloseWithWarning;
        }
    }
}
