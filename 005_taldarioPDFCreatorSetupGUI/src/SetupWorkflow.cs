/*
 * Drives one setup run from start to exit reason. Run first initialises the install-check data,
 * logging and the setup runner. It then builds the user input from defaults, the command line and
 * restrictions, and checks the launch conditions. Next it either shows the main window or installs
 * without a UI. Logs are copied and the install check runs whatever the outcome.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupWorkflow
    {
        private readonly IEnumerable<ILaunchCondition> _launchConditions;
        private readonly IUserInputHelper _userInputHelper;
        private readonly IGuiInstallCheckRunner _guiInstallCheckRunner;
        private readonly ICommandLineHelper _commandLineHelper;
        private readonly IMainWindowLauncher _mainWindowLauncher;
        private readonly IVerySilentInstaller _verySilentInstaller;
        private readonly ILoggingHelper _loggingHelper;
        private readonly ISetupRunner _setupRunner;

        public SetupWorkflow(
            IEnumerable<ILaunchCondition> launchConditions,
            ISetupRunner setupRunner, 
            IUserInputHelper userInputHelper,
            IGuiInstallCheckRunner guiInstallCheckRunner,
            ICommandLineHelper commandLineHelper,
            IMainWindowLauncher mainWindowLauncher,
            IVerySilentInstaller verySilentInstaller,
            ILoggingHelper loggingHelper)
        {
            _launchConditions = launchConditions;
            _setupRunner = setupRunner;
            _userInputHelper = userInputHelper;
            _guiInstallCheckRunner = guiInstallCheckRunner;
            _commandLineHelper = commandLineHelper;
            _mainWindowLauncher = mainWindowLauncher;
            _verySilentInstaller = verySilentInstaller;
            _loggingHelper = loggingHelper;
        }

        public ExitReason Run(string[] commandLineArgs)
        {
            // Called first so the recorded start time and the prior PDF Architect version come
            // before everything else.
            _guiInstallCheckRunner.InitializeInstallCheckData();
            _loggingHelper.InitLogging();
            _setupRunner.InitSetup();

            var userInput = _userInputHelper.GenerateDefaultUserInput();
            _commandLineHelper.Evaluate(userInput, commandLineArgs);

            // Runs after Evaluate, so whatever it changes is not overwritten by command-line
            // switches.
            _userInputHelper.ApplyRestrictions(userInput);

            bool isInteractive = userInput.SetupMode == SetupMode.Interactive;
            // Conditions are told whether the setup is interactive; the first failing one decides
            // the exit reason, and then nothing is installed.
            var exitReason = CheckLaunchConditions(isInteractive);

            if (exitReason.IsSuccess())
            {
                if (isInteractive)
                {
                    exitReason = _mainWindowLauncher.LaunchMainWindow(userInput);
                }
                else
                {
                    // Silent and VerySilent both take this path, and the async install is waited
                    // on synchronously.
                    exitReason = _verySilentInstaller.Run(userInput).GetAwaiter().GetResult();
                }
            }

            // Also reached when a launch condition failed, so the logs and the install check cover
            // aborted runs too.
            _loggingHelper.CopyLogFilesToFolder(userInput, exitReason, _setupRunner.LogFile);

            _guiInstallCheckRunner.Run(userInput);

            return exitReason;
        }

        private ExitReason CheckLaunchConditions(bool isInteractive)
        {
            // Checked in the injected order; with no conditions the result is Success.
            foreach (var launchCondition in _launchConditions)
            {
                var exitReason = launchCondition.CheckCondition(isInteractive);
                if (!exitReason.IsSuccess())
                    return exitReason;
            }

            return ExitReason.Success;
        }
    }
}
