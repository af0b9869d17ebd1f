/*
 * Drives the whole setup run and returns its exit reason. Logging, install check data and the
 * setup runner are initialized first. Default user input is then overridden by the command line
 * and afterwards restricted, so the restrictions take effect over command line values. Launch
 * conditions come next, and only if all pass does the interactive window run or, for Silent and
 * VerySilent, the non-interactive installer. Log files are copied and the install check is
 * reported for every exit reason, including a failed launch condition.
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
        private readonly IInstallCheckRunner _installCheckRunner;
        private readonly ICommandLineHelper _commandLineHelper;
        private readonly IMainWindowLauncher _mainWindowLauncher;
        private readonly IVerySilentInstaller _verySilentInstaller;
        private readonly ILoggingHelper _loggingHelper;
        private readonly ISetupRunner _setupRunner;

        public SetupWorkflow(IEnumerable<ILaunchCondition> launchConditions, ISetupRunner setupRunner, 
            IUserInputHelper userInputHelper, IInstallCheckRunner installCheckRunner, 
            ICommandLineHelper commandLineHelper, IMainWindowLauncher mainWindowLauncher, 
            IVerySilentInstaller verySilentInstaller, ILoggingHelper loggingHelper)
        {
            _launchConditions = launchConditions;
            _setupRunner = setupRunner;
            _userInputHelper = userInputHelper;
            _installCheckRunner = installCheckRunner;
            _commandLineHelper = commandLineHelper;
            _mainWindowLauncher = mainWindowLauncher;
            _verySilentInstaller = verySilentInstaller;
            _loggingHelper = loggingHelper;
        }

        public ExitReason Run(string[] commandLineArgs)
        {
            _loggingHelper.InitLogging();
            // Called before any other setup work, so the measured duration and the recorded PDF
            // Architect version cover the state at startup.
            _installCheckRunner.InitializeInstallCheckData();
            
            _setupRunner.InitSetup();
            
            var userInput = _userInputHelper.GenerateDefaultUserInput();
            
            _commandLineHelper.Evaluate(userInput, commandLineArgs);
            _userInputHelper.ApplyRestrictions(userInput);

            bool isInteractive = userInput.SetupMode == SetupMode.Interactive;
            var exitReason = CheckLaunchConditions(isInteractive);

            if (exitReason.IsSuccess())
            {
                // In a non-interactive mode, GetAwaiter().GetResult() blocks until the install
                // task finishes and rethrows its exception unwrapped; such an exception skips the
                // log copy and the install check below.
                if (isInteractive)
                    exitReason = _mainWindowLauncher.LaunchMainWindow(userInput);
                else
                    exitReason = _verySilentInstaller.Run(userInput).GetAwaiter().GetResult();
            }               

            _loggingHelper.CopyLogFilesToFolder(userInput, exitReason, _setupRunner.LogFile);
            _installCheckRunner.Run(userInput);

            return exitReason;
        }

        private ExitReason CheckLaunchConditions(bool isInteractive)
        {
            // Conditions are checked in enumeration order, and the first failing one stops the
            // loop and is returned; an empty collection yields Success.
            foreach (var condition in _launchConditions)
            {
                ExitReason exitReason = condition.CheckCondition(isInteractive);
                if (!exitReason.IsSuccess())
                {
                    return exitReason;
                }
            }

            return ExitReason.Success;
        }
    }
}
