using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    ///     Handles operations related to logging
    /// </summary>
    public interface ILoggingHelper
    {
        /// <summary>
        /// This setup's own log file, separate from the MSI log passed to CopyLogFilesToFolder.
        /// </summary>
        string LogFilename { get; }

        /// <summary>
        ///     Copies the log files to a specified folder depending on the installation state (success/failure) and install
        ///     directory access
        /// </summary>
        /// <param name="userInput"></param>
        /// <param name="exitReason"></param>
        /// <param name="msiLogFile"></param>
        void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile);

        /// <summary>
        /// Call early, before other work writes log messages.
        /// </summary>
        void InitLogging();
    }
}
