using taldario.PDFCreator.Setup.GUI.Workflow;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    /// <summary>
    ///     Runs the PDFCreator setup, including MSI installation and extra steps, e.g. adding a virtual printer
    /// </summary>
    public interface ISetupRunner
    {
        string VersionString { get; }

        string LogFile { get; }

        /// <summary>
        /// Describes the install only once RunInstall has finished; read it together with LogFile
        /// when reporting failures.
        /// </summary>
        int MsiErrorCode { get; }

        event EventHandler<ProgressEventArgs> ProgressPercentageChanged;

        event EventHandler<string> CurrentActionChanged;

        void InitSetup();

        /// <summary>
        /// While this runs, progress is reported only through the two events.
        /// </summary>
        Task<InstallResult> RunInstall(UserInput userInput);
    }
}
