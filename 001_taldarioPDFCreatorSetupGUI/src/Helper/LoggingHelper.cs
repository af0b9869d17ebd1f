using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Setup.GUI.Workflow;
using SystemInterface.IO;
using System;
using System.IO;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// The setup log is written into the temp folder. At the end the setup log and the MSI log are
    /// copied into "SetupLogs" in the install directory after a successful setup, and into
    /// "PDFCreator Setup Logs" in the temp folder otherwise or without access to the install
    /// directory.
    /// </summary>
    public class LoggingHelper : ILoggingHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IDirectory _directory;
        private readonly IFile _file;

        public LoggingHelper(IInstallDirectoryHelper installDirectoryHelper, IDirectory directory, IFile file)
        {
            _installDirectoryHelper = installDirectoryHelper;
            _directory = directory;
            _file = file;
            LogFilename = PathSafe.Combine(Path.GetTempPath(), "PDFCreator Setup " + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".log");
        }

        public string LogFilename { get; }

        public void InitLogging()
        {
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(new FileTarget("setupLog") { FileName = LogFilename });
            LogManager.Configuration = config;
        }

        public void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile)
        {
            var folder = exitReason.IsSuccess() && _installDirectoryHelper.CheckAccess(userInput.InstallDirectory)
                ? PathSafe.Combine(userInput.InstallDirectory, "SetupLogs")
                : PathSafe.Combine(Path.GetTempPath(), "PDFCreator Setup Logs");

            Logger.Info("Copying the log files to " + folder);
            LogManager.Flush();

            CopyLogFile(LogFilename, folder);
            CopyLogFile(msiLogFile, folder);
        }

        /// <summary>
        /// A missing file is skipped and a failed copy is only logged.
        /// </summary>
        private void CopyLogFile(string logFile, string folder)
        {
            try
            {
                if (!_file.Exists(logFile))
                    return;

                _directory.CreateDirectory(folder);
                _file.Copy(logFile, PathSafe.Combine(folder, Path.GetFileName(logFile)), true);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Could not copy the log file " + logFile);
            }
        }
    }
}
