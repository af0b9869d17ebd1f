/*
 * Exposes the current log file name, a call that sets up logging, and a call that copies log files
 * using the user input, the exit reason and the MSI log path.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ILoggingHelper
    {
        string LogFilename { get; }

        void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile);

        void InitLogging();
    }
}
