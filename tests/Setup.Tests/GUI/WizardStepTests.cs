/*
 * Drives setup wizard view models one at a time through their step contract. IsStepRequired
 * decides whether a page is shown. ExecuteWorkflowStep returns a task that completes once one of
 * the page's commands finishes it. Each page writes its choices into the shared UserInput or into
 * the setup status. Small fakes inside the class replace logon checks, the setup folder and
 * installers, while recorders capture overlay messages and started processes. xUnit builds a fresh
 * instance for every test, so the fields below start clean each time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ProjectConstants;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Xunit;

namespace Setup.Tests.GUI
{
    public class WizardStepTests
    {
        /// <summary>
        /// Shared by every view model built here: it supplies the translations and the request
        /// channel, and keeps the last message shown so tests can assert on its text.
        /// </summary>
        private readonly Overlay _overlay = new Overlay();
        /// <summary>
        /// The final page builds the program path from this directory, which gives
        /// /opt/PDFCreator/PDFCreator.exe in the start test.
        /// </summary>
        private readonly UserInput _userInput = new UserInput { InstallDirectory = "/opt/PDFCreator" };
        /// <summary>
        /// Read and written by the service, progress and final pages; it counts as a fresh install
        /// until a test sets IsUpdate.
        /// </summary>
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        /// <summary>
        /// Records start requests instead of running them; Started lists each path it was given.
        /// </summary>
        private readonly ProcessRecorder _processes = new ProcessRecorder();

        /// <summary>
        /// Serves as both logon checker and user picker. CanLogon records the account it was asked
        /// about and succeeds only when Error is 0. The picker always returns a successful pick of
        /// .\printer. The default error 1326 is the one the theory data pairs with the
        /// wrong-password message.
        /// </summary>
        private class LogonCheck : IServiceLogonCheckHelper, IDirectoryObjectPicker
        {
            public int Error { get; set; } = 1326;
            public string Checked { get; private set; }
            public bool CanLogon(string fullUserName, string password) { Checked = fullUserName; return Error == 0; }
            public int GetLastWin32Error() => Error;
            public PickerResult InvokePickUser() => new PickerResult(true, @".\printer");
        }

        [Fact]
        public void OfflineActivation_ShowsTheActivationStringAndRefusesTheStandInServersAnswer()
        {
            const string key = "ABCDE-12345-FGHIJ-67890-KLMNO-PQRST";
            var offline = new OfflineActivationViewModel(_overlay.Translations, new LicenseCheckerBuilder(), new LicenseStatusHelper(),
                _overlay.Request, new UrlOpenCommand(_processes), new LicenseKeySyntaxChecker());
            _userInput.LicenseKey = key.ToLower();
            _userInput.OfflineActivationIsEnabled = true;

            // Starting the step only yields a pending task; each answer typed afterwards is
            // checked at once and its outcome shown in LicenseStatus.
            var step = offline.ExecuteWorkflowStep(_userInput);
            // A whitespace-only answer counts as empty and gets its own status text.
            offline.LicenseServerAnswer = " ";
            Assert.Equal(new OfflineActivationViewTranslation().LicenseServerAnswerIsEmpty, offline.LicenseStatus.StatusString);
            // Text that is no valid activation for the key ends in the invalid-activation status.
            // The page stays required, Continue is disabled and the step stays unfinished.
            offline.LicenseServerAnswer = "answer from the website";

            Assert.Equal(new ActivationTranslation().InvalidActivation, offline.LicenseStatus.StatusString);
            Assert.Equal((true, false, false), (offline.IsStepRequired(_userInput), offline.ContinueButtonCommand.CanExecute(null), step.IsCompleted));
            // Too short for the key syntax, so the page shows the syntax error in place of the
            // activation string.
            offline.LicenseKey = "ABCDE";
            Assert.Equal(new OfflineActivationViewTranslation().InvalidLicenseKeySyntax, offline.OfflineActivationString);
        }

        /// <summary>
        /// The same fake goes in as logon checker and as user picker, so the user the picker
        /// returns is the one CanLogon later sees.
        /// </summary>
        private ServiceConfigViewModelTerminalServer ServiceConfig(LogonCheck logonCheck) =>
            new ServiceConfigViewModelTerminalServer(_overlay.Translations, logonCheck, _overlay.Request, logonCheck, _status);

        [Fact]
        public async Task ServiceAccount_SystemAccountClearsTheUserAndContinues_OnlyOnFreshInstalls()
        {
            var logonCheck = new LogonCheck();
            var serviceConfig = ServiceConfig(logonCheck);
            var step = serviceConfig.ExecuteWorkflowStep(_userInput);
            // Picks .\printer and sets a password first, so the assertions show that choosing the
            // system account discards both.
            serviceConfig.SetUserCommand.Execute(null);
            serviceConfig.Password = "secret";

            serviceConfig.UseSystemAccount = true;
            await serviceConfig.ApplyCommand.ExecuteAsync(null);

            // Checked stays null: with the system account no logon is tried, even though the
            // fake's default error would make one fail.
            Assert.Equal((true, "", "", null), (step.IsCompleted, _userInput.ServiceUsername, _userInput.ServicePassword, logonCheck.Checked));
            Assert.True(serviceConfig.IsStepRequired(_userInput));
            // Once the status marks an update, the page is no longer required.
            _status.Status.IsUpdate = true;
            Assert.False(serviceConfig.IsStepRequired(_userInput));
        }

        /// <summary>
        /// Each row gives a picked user, the logon error and the expected message; a null message
        /// means the logon succeeds and the step completes. Error 5 has no text of its own and
        /// falls into the generic message carrying the code. With no user picked, the missing-user
        /// message is shown instead of the 1326 text.
        /// </summary>
        [Theory]
        [InlineData(@".\printer", 0, null)]
        [InlineData(@".\printer", 1326, "Incorrect username or password")]
        [InlineData(@".\printer", 1385, "The user doesn't have the permission to run services")]
        [InlineData(@".\printer", 5, "The setup was unable to logon this user as a service with error code 5")]
        [InlineData("", 1326, "Please select a user to run the service")]
        public async Task ServiceAccount_AFailedLogonShowsTheMessageOfItsErrorCode(string user, int error, string message)
        {
            var serviceConfig = ServiceConfig(new LogonCheck { Error = error });
            var step = serviceConfig.ExecuteWorkflowStep(_userInput);
            if (user != "")
                serviceConfig.SetUserCommand.Execute(null);

            await serviceConfig.ApplyCommand.ExecuteAsync(null);

            // The picked user lands in UserInput in every row, including failed logons; the step
            // completes only when no message was shown.
            Assert.Equal((message, message == null, user), (_overlay.LastMessage?.Text, step.IsCompleted, _userInput.ServiceUsername));
        }

        [Fact]
        public async Task RunningPrograms_TheStepWaitsUntilTheMutexIsReleased()
        {
            var mutexHelper = new MutexHelper();
            var runningApps = new CheckForRunningAppsViewModel(_overlay.Translations, mutexHelper, new PDFCreatorStandbyHelper(mutexHelper));

            using (var held = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            {
                // A Mutex belongs to the thread that acquired it and must be released by that same
                // thread, so it is held on a dedicated thread; the two events hand control back
                // and forth.
                var holder = new Thread(() =>
                {
                    using (var mutex = new Mutex(false, MutexNames.HotFolder.Mutex))
                    {
                        // Acquired before held is signalled, so the checks below always see the
                        // mutex taken.
                        mutex.WaitOne();
                        held.Set();
                        release.Wait();
                        mutex.ReleaseMutex();
                    }
                });
                holder.Start();
                held.Wait();

                Assert.True(runningApps.IsStepRequired(_userInput));
                var step = runningApps.ExecuteWorkflowStep(_userInput);
                // Gives the step time to run; 300 ms later it must still be waiting and show the
                // running-program warning for HotFolder.
                await Task.Delay(300);
                Assert.False(step.IsCompleted);
                Assert.Equal(new CheckForRunningAppsTranslations().FormatAppIsRunning("HotFolder"), runningApps.WarningMessage);

                // Releasing on the holder thread lets the step finish; WaitAsync throws a
                // TimeoutException if that takes over 10 seconds, failing the test.
                release.Set();
                holder.Join();
                await step.WaitAsync(TimeSpan.FromSeconds(10));
            }
        }

        /// <summary>
        /// Truth table: the offer is required only when it is neither selected nor installed in its
        /// latest version, and both offer pages must agree.
        /// </summary>
        [Theory]
        [InlineData(true, false, false)]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        public void ArchitectOffer_IsShownWhenArchitectIsNeitherSelectedNorInstalled(bool selected, bool installed, bool required)
        {
            var architectTool = new TestArchitectTool { LatestInstalled = installed };
            _userInput.PdfArchitectIsSelected = selected;

            Assert.Equal(required, new ArchitectSecondChanceViewModel(_overlay.Translations, architectTool).IsStepRequired(_userInput));
            Assert.Equal(required, new ArchitectBusinessViewModel(_overlay.Translations, architectTool).IsStepRequired(_userInput));
        }

        /// <summary>
        /// Each instance creates a new temp directory and reports it as the setup's location, so
        /// the installer beside the setup is searched for there.
        /// </summary>
        private class SetupFolder : IAssemblyHelper
        {
            public string Path { get; } = Directory.CreateTempSubdirectory().FullName;
            public string GetAssemblyDirectory() => Path;
        }

        [Fact]
        public void ArchitectVersion_IsReadFromTheBundledInstallerBesideTheSetup()
        {
            var setupFolder = new SetupFolder();
            // Any file with version info can act as installer: the NLog assembly is copied under
            // the installer's file name, and its product major part is the expected version.
            var installer = typeof(NLog.Logger).Assembly.Location;
            File.Copy(installer, System.IO.Path.Combine(setupFolder.Path, "architect_setup.exe"));

            var architectTool = new PdfArchitectTool(new RuntimeFileLocationProvider(setupFolder), _processes);

            Assert.Equal(FileVersionInfo.GetVersionInfo(installer).ProductMajorPart, architectTool.PdfArchitectMajorVersion);
            Directory.Delete(setupFolder.Path, true);
        }

        /// <summary>
        /// Install selects the offer and records Accepted; skip clears the selection and records
        /// Declined. The step completes either way.
        /// </summary>
        [Theory]
        [InlineData(true, PdfArchitectSecondChance.Accepted)]
        [InlineData(false, PdfArchitectSecondChance.Declined)]
        public void ArchitectOffer_RecordsTheAnswer(bool install, PdfArchitectSecondChance answer)
        {
            var offer = new ArchitectSecondChanceViewModel(_overlay.Translations, new TestArchitectTool());
            _userInput.PdfArchitectIsSelected = false;

            var step = offer.ExecuteWorkflowStep(_userInput);
            (install ? offer.InstallCommand : offer.SkipCommand).Execute(null);

            Assert.Equal((true, install, answer), (step.IsCompleted, _userInput.PdfArchitectIsSelected, _userInput.PdfArchitectSecondChanceSelection));
        }

        [Fact]
        public async Task Progress_WritesTheInstallResultIntoTheSetupStatus()
        {
            // Exit code 1603 is carried unchanged into the status as MSI exit code, together with
            // its exit reason and result.
            var runner = new TestSetupRunner { Result = new InstallResult(1603, ExitReason.GenericMsiError, SetupResult.Failed) };
            var progress = new ProgressViewModel(_overlay.Translations, runner, _status);

            await progress.ExecuteWorkflowStep(_userInput);

            var status = _status.Status;
            Assert.Equal((1603, ExitReason.GenericMsiError, SetupResult.Failed, true), (status.MsiExitCode, status.ExitReason, status.Result, status.IsCompleted));
            // After the run the bar stands at 100 and the action name falls back to the
            // please-wait text.
            Assert.Equal((100, new ProgressViewTranslation().PleaseWait), (progress.Progress, progress.CurrentActionName));
        }

        private FinalViewModel Final() => new FinalViewModel(_overlay.Translations, new UrlOpenCommand(_processes),
            new TestVersion(), EditionHelper.GetEditionProperties("PDFCreator"), _status, _processes);

        /// <summary>
        /// SuccessWithProblems still counts as a success, so the page is shown; a failed install
        /// skips it.
        /// </summary>
        [Theory]
        [InlineData(SetupResult.SuccessWithProblems, true)]
        [InlineData(SetupResult.Failed, false)]
        public void Final_IsShownOnlyAfterASuccessfulInstall(SetupResult result, bool required)
        {
            _status.Status.Result = result;

            Assert.Equal(required, Final().IsStepRequired(_userInput));
        }

        [Fact]
        public void Final_StartsPDFCreatorAndFinishes()
        {
            var final = Final();
            var step = final.ExecuteWorkflowStep(_userInput);

            // Starts the program from the install directory and finishes the step; exactly one
            // process start is recorded.
            final.StartPDFCreatorCommand.Execute(null);

            Assert.Equal((true, "/opt/PDFCreator/PDFCreator.exe"), (step.IsCompleted, Assert.Single(_processes.Started)));
            Assert.Equal("PDFCreator Free installed successfully!", final.InstalledSuccessfullyText);
        }
    }
}
