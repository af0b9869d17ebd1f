/*
 * Setup runner that installs nothing and reports fixed values: version 4.0.0, an empty log file
 * path and error code 0.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeSetupRunner : ISetupRunner
    {
        public string VersionString => "4.0.0";

        public string LogFile => "";

        public int MsiErrorCode => 0;

        public void InitSetup()
        {
        }

        public Task<InstallResult> RunInstall(UserInput userInput)
        {
            // Each event is raised once and synchronously before the method returns, first with
            // empty action text and then with progress arguments 0 and 1. The result is an already
            // finished task holding the default InstallResult; events without subscribers are
            // skipped.
            CurrentActionChanged?.Invoke(this, "");
            ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(0, 1));

            return Task.FromResult(default(InstallResult));
        }


        public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
        public event EventHandler<String> CurrentActionChanged;
    }
}
