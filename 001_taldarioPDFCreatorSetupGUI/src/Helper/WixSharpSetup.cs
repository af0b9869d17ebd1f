/*
 * Wraps the Windows Installer calls for one MSI package. InitSetup must run first: it takes the
 * package path from the location provider and reads the product version and installed state from
 * the package. It also fixes a timestamped MSI log path. StartInstall then runs InstallProduct on
 * a thread-pool task and returns at once. The installer's action and progress callbacks are stored
 * in properties and announced through ActionStarted and ProgressChanged, and SetupComplete follows
 * once InstallProduct returns. All three events are raised on that background thread, not the UI
 * thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WixSharp;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Installs the package that IRuntimeFileLocationProvider names through the Windows Installer API.
    /// </summary>
    public class WixSharpSetup : IWixSharpSetup
    {
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        /// <summary>
        /// Set only by InitSetup; StartInstall installs whatever path was read there.
        /// </summary>
        private string _msiFile;

        public WixSharpSetup(IRuntimeFileLocationProvider runtimeFileLocationProvider)
        {
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
        }

        public bool IsCurrentlyInstalled { get; set; }
        public string CurrentActionName { get; private set; }
        public int ProgressCurrentPosition { get; private set; }
        public int ProgressTotal { get; private set; }
        public string ProductVersion { get; private set; }
        public string LogFile { get; private set; }
        public int MsiErrorCode { get; private set; }

        public event EventHandler ActionStarted;
        public event EventHandler ProgressChanged;
        public event EventHandler SetupComplete;

        /// <summary>
        /// A package that cannot be opened leaves ProductVersion null; installing it then fails with its MSI
        /// error code. Installed counts any product with the package's upgrade code.
        /// </summary>
        public void InitSetup()
        {
            _msiFile = _runtimeFileLocationProvider.MsiFilePath;
            var package = Microsoft.Deployment.WindowsInstaller.Installer.OpenPackage(_msiFile);
            ProductVersion = package?.ProductVersion.ToString();
            IsCurrentlyInstalled = package != null && CommonTasks.AppSearch.GetRelatedProducts(package.UpgradeCode).Length > 0;
            // The log name holds the time InitSetup ran, to the second, so each InitSetup call
            // names a new log file.
            LogFile = Path.Combine(Path.GetTempPath(), $"PDFCreator-Setup-{DateTime.Now:yyyyMMdd-HHmmss}-msi.log");
        }

        public void StartInstall(string msiParams)
        {
            // Returns before installing; callers learn of the end only through SetupComplete.
            Task.Run(() =>
            {
                MsiErrorCode = Microsoft.Deployment.WindowsInstaller.Installer.InstallProduct(_msiFile, msiParams, LogFile,
                    OnActionStarted, OnProgress);
                // MsiErrorCode is assigned before this event, so SetupComplete handlers read the
                // final code.
                SetupComplete?.Invoke(this, EventArgs.Empty);
            });
        }

        private void OnActionStarted(string actionName)
        {
            // The property is set before the event is raised because handlers read it instead of
            // receiving the name.
            CurrentActionName = actionName;
            ActionStarted?.Invoke(this, EventArgs.Empty);
        }

        private void OnProgress(int position, int total)
        {
            ProgressCurrentPosition = position;
            ProgressTotal = total;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
