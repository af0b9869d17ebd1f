/*
 * Builds an isolated machine for end-to-end setup tests. The constructor redirects the temp folder
 * and the installed-products store into a new folder through environment variables, and Dispose
 * restores them and deletes that folder. Compose wires the setup with real process starting and
 * the test doubles below, Run drives its workflow with a given launcher, and InstalledProducts
 * reads back what the installer recorded. The doubles record what the setup did, such as architect
 * installs, web requests and tool runs, so tests can assert on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;
using NLog;
using SystemInterface.IO;
using SystemWrapper.IO;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Setup.Tests.GUI;
using WixSharpHelpers;

namespace Setup.Tests.EndToEnd
{
    /// <summary>
    /// The machine a setup runs on here: a fresh folder for the temp files, the install directory and the
    /// installed-products store; the stand-in package and the stand-in PrinterHelper beside the setup; test doubles
    /// for the registry, the printers, the installed programs, PDF Architect and the network.
    /// </summary>
    internal sealed class TestMachine : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put back the values from before this machine, including unset ones,
        /// which come back as null.
        /// </summary>
        private readonly string _previousTemp = Environment.GetEnvironmentVariable("TMPDIR");
        private readonly string _previousStore = Environment.GetEnvironmentVariable(InstalledProductStore.FolderVariable);

        public TestMachine()
        {
            // Created before TMPDIR is changed, so it lands in the real temp folder.
            Folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(Folder, "temp"));
            // On Unix, Path.GetTempPath reads TMPDIR, so temp files the setup creates go under
            // Folder.
            Environment.SetEnvironmentVariable("TMPDIR", Path.Combine(Folder, "temp"));
            Environment.SetEnvironmentVariable(InstalledProductStore.FolderVariable, Path.Combine(Folder, "products"));
            // Not created here; PlacePrinterHelperDll or the install creates it.
            InstallDir = Path.Combine(Folder, "Program Files", "PDFCreator");
        }

        public string Folder { get; }
        public string InstallDir { get; }
        public SetupFiles Files { get; } = new SetupFiles();
        public TestRegistry Registry { get; } = new TestRegistry();
        /// <summary>
        /// Settable, but Compose passes the current value, so it must be set before Compose.
        /// </summary>
        public TestPrinters Printers { get; set; } = new TestPrinters();
        public RecordingArchitectTool Architect { get; } = new RecordingArchitectTool();
        public RecordingWebRequestSender WebRequestSender { get; } = new RecordingWebRequestSender();

        public SetupComposition Compose(string productName)
        {
            return new SetupComposition(EditionHelper.GetEditionProperties(productName), Files, new ProcessStarter(),
                Registry, Printers, new NoInstalledPrograms(), Architect, WebRequestSender);
        }

        public ExitReason Run(SetupComposition setup, IMainWindowLauncher launcher, params string[] args)
        {
            return setup.CreateSetupWorkflow(launcher, new DefaultBannerManagerFactory()).Run(args);
        }

        public static InstalledProduct[] InstalledProducts()
        {
            // The "B" format gives the braced GUID that the store holds, and the store compares
            // codes ignoring case.
            return InstalledProductStore.FindByUpgradeCode(ProjectConstants.ProductStrings.UpgradeCodeGuidPDFCreator.ToString("B"));
        }

        /// <summary>
        /// PrinterInstaller copies the tool (an apphost) into the install directory; the apphost loads its dll from
        /// its own folder, so the dll goes there first.
        /// </summary>
        public void PlacePrinterHelperDll()
        {
            Directory.CreateDirectory(InstallDir);
            // Overwrite is on, so calling it again in one test does not fail.
            foreach (var file in new[] { "PrinterHelper.dll", "PrinterHelper.runtimeconfig.json" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(InstallDir, file), true);
        }

        /// <summary>
        /// The copy that the setup made of the log file into the install directory.
        /// </summary>
        public string CopiedLog(string logFile)
        {
            // The setup copies its logs into a SetupLogs folder under the install directory,
            // keeping the file name.
            return File.ReadAllText(Path.Combine(InstallDir, "SetupLogs", Path.GetFileName(logFile)));
        }

        public void Dispose()
        {
            // Drops the NLog configuration the setup created, so its file targets let go of log
            // files under Folder before it is deleted.
            LogManager.Configuration = null;
            Environment.SetEnvironmentVariable("TMPDIR", _previousTemp);
            Environment.SetEnvironmentVariable(InstalledProductStore.FolderVariable, _previousStore);
            Directory.Delete(Folder, true);
        }
    }

    internal class SetupFiles : IRuntimeFileLocationProvider
    {
        /// <summary>
        /// Found by walking up from the test output folder to the one holding Setup.sln.
        /// </summary>
        public static readonly string SamplePackage = Path.Combine(RepositoryRoot(), "stubs", "WixSharp", "SamplePackage", "PDFCreator_x64.msi");

        public string ArchitectInstallerPath => "";
        /// <summary>
        /// The tool's name has no extension except on Windows.
        /// </summary>
        public string PrinterHelperPath { get; } = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "PrinterHelper.exe" : "PrinterHelper");
        /// <summary>
        /// Settable so a test can point it at a missing package.
        /// </summary>
        public string MsiFilePath { get; set; } = SamplePackage;
        public string LicenseMarkdownFile => "";

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "Setup.sln")))
                folder = folder.Parent;
            return folder.FullName;
        }
    }

    /// <summary>
    /// Each query answers with the next list; the last one stays.
    /// </summary>
    internal class TestPrinters : IPrinterHelper
    {
        private readonly Queue<string[]> _answers;

        public TestPrinters(params string[][] answers)
        {
            // With no lists given, every query answers an empty list.
            _answers = new Queue<string[]>(answers.Length == 0 ? new[] { new string[0] } : answers);
        }

        public List<string> GetPdfCreatorPrinters()
        {
            // Example: with answers {PDFCreator, Invoices} then {PDFCreator}, the first query
            // dequeues the first list and every later one peeks at the second; ToList hands out a
            // new list each time.
            return (_answers.Count > 1 ? _answers.Dequeue() : _answers.Peek()).ToList();
        }
    }

    internal class RecordingArchitectTool : IPdfArchitectTool
    {
        public UserInput InstalledWith { get; private set; }
        public int PdfArchitectMajorVersion => 9;
        public bool LatestVersionIsInstalled() => false;
        /// <summary>
        /// Records the input instead of running any installer.
        /// </summary>
        public void CopyAndInstallInBackground(UserInput userInput) => InstalledWith = userInput;
        /// <summary>
        /// Throws so a test fails if the setup takes this path.
        /// </summary>
        public string CopyInstallerToInstallDir(UserInput userInput) => throw new NotSupportedException();
        public void SetCmpValues(PdfArchitectParameters parameters) { }
    }

    internal class NoInstalledPrograms : IInstalledProgramsHelper
    {
        public List<string> GetInstalledMsiPrograms(IEnumerable<Guid> programs, bool nameWithVersion) => new List<string>();
        public List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> programUninstallKeys) => new List<string>();
    }

    internal class RecordingWebRequestSender : IWebRequestSender
    {
        public List<string> Urls { get; } = new List<string>();

        public WebRequestResult SendRequest(string url, ProxyInfo proxy)
        {
            Urls.Add(url);
            // Every request gets the same JSON answer with a beaconId field.
            return new WebRequestResult { ResponseBody = "{\"beaconId\": \"test-beacon\"}" };
        }
    }

    internal class TestLauncher : IMainWindowLauncher
    {
        public UserInput UserInput { get; private set; }

        public ExitReason LaunchMainWindow(UserInput userInput)
        {
            // Only records the input the workflow built from the command line.
            UserInput = userInput;
            return ExitReason.Success;
        }
    }

    /// <summary>
    /// Keeps what the stand-in PrinterHelper wrote into its log (one argument a line) before PrinterInstaller
    /// deletes it; a temp file in a missing folder makes the tool fail once.
    /// </summary>
    internal class PrinterHelperLogs : IFile, IPath
    {
        private readonly FileWrap _file = new FileWrap();
        private readonly PathWrap _path = new PathWrap();
        public List<string> Runs { get; } = new List<string>();
        public int RunsToFail { get; set; }

        public string ReadAllText(string path)
        {
            var log = _file.ReadAllText(path);
            // Turns the log into one line per run, dropping blank lines and the -log= argument;
            // for example, installprinter, -name=PDFCreator and -log=x become "installprinter
            // -name=PDFCreator".
            Runs.Add(string.Join(" ", log.Split(Environment.NewLine).Where(a => a != "" && !a.StartsWith("-log="))));
            return log;
        }

        public string GetTempFileName()
        {
            var tempFile = _path.GetTempFileName();
            if (RunsToFail == 0)
                return tempFile;
            RunsToFail--;
            // Returns a log path inside a folder named after the temp file plus "-missing", which
            // is never created.
            return Path.Combine(tempFile + "-missing", "printerhelper.log");
        }

        public bool Exists(string path) => _file.Exists(path);
        public void Delete(string path) => _file.Delete(path);
        public void Copy(string source, string target, bool overwrite) => _file.Copy(source, target, overwrite);
    }
}
