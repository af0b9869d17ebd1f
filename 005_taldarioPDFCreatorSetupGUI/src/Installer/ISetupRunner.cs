/*
 * Runs the install asynchronously from a UserInput and returns an InstallResult.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupRunner
    {
        /// <summary>
        /// Unlike the plain events on IWixSharpSetup, these events carry data: progress as
        /// ProgressEventArgs and the current action as a string.
        /// </summary>
        event EventHandler<ProgressEventArgs> ProgressPercentageChanged;

        event EventHandler<string> CurrentActionChanged;

        string VersionString { get; }
        string LogFile { get; }
        int MsiErrorCode { get; }
        /// <summary>
        /// Sets up the runner; it is declared separately from RunInstall.
        /// </summary>
        void InitSetup();
        Task<InstallResult> RunInstall(UserInput userInput);
    }
}
