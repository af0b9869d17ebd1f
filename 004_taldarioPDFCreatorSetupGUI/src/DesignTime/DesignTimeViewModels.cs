/*
 * Defines subclasses of the setup view models whose parameterless constructors pass fixed, inert
 * dependencies to their base constructors. It also defines interface implementations that do
 * nothing or return empty, false, zero or null values. The view-model subclasses add no members,
 * so all behaviour comes from the base types acting on these helpers. For example, a directory
 * reports that nothing exists, a process starter returns null, and a setup runner finishes at once
 * with a null result. Several constructors also pass null for some dependencies.
 */
using taldario.Banners.Helper;
using taldario.LicenseValidator.Interface.Data;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.Diagnostics;
using WixSharpHelpers;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    // main

    internal class DesignTimeMainWindowViewModel : MainWindowViewModel
    {
        /// <summary>
        /// The base receives an empty list of workflow steps, a fresh InteractionRequest,
        /// ProfessionalEditionProperties and null as its sixth argument.
        /// </summary>
        public DesignTimeMainWindowViewModel() : base(new DesignTimeTranslationUpdater(),
            new DesignTimePDFCreatorVersionHelper(), new List<IWorkflowStep>(), new InteractionRequest(), new DesignTimeSetupStatusProvider(), null, new ProfessionalEditionProperties())
        {
        }
    }

    // Final view

    internal class DesignTimeFinalViewModel : FreeFinalViewModel
    {
        /// <summary>
        /// Mixes design-time helpers with real SetupStatusProvider and DefaultBannerManagerFactory
        /// instances. The process starter given directly and through UrlOpenCommand returns null or
        /// does nothing on every call.
        /// </summary>
        public DesignTimeFinalViewModel() : base(
            new DesignTimeTranslationUpdater(),
            new UrlOpenCommand(new DesignTimeProcessStarter()),
            new DesignTimePDFCreatorVersionHelper(),
            new ProfessionalEditionProperties(),
            new DefaultBannerManagerFactory(),
            new SetupStatusProvider(),
            new DesignTimeProcessStarter())
        {
        }
    }

    internal class DesignTimeArchitectSecondChanceViewModel : ArchitectSecondChanceViewModel
    {
        /// <summary>
        /// The edition properties are FreeEditionProperties customised with
        /// PdfEditorOfferOptions.Auto, two empty strings and PdfEditor.Architect. The editor tool
        /// reports that the editor is not installed and that every downloaded file is valid.
        /// </summary>
        public DesignTimeArchitectSecondChanceViewModel() : base(new DesignTimeTranslationUpdater(), new DesignTimePdfArchitectTool(), new FreeEditionProperties(new FreeEditionProperties.Customizations(PdfEditorOfferOptions.Auto, "", "", PdfEditor.Architect)))
        {
        }
    }

    /// <summary>
    /// Only the translation updater is supplied; the same holds for the message and proxy-settings
    /// view models below.
    /// </summary>
    internal class DesignMarkdownViewModel : MarkdownViewModel
    {
        public DesignMarkdownViewModel() : base(new DesignTimeTranslationUpdater())
        {
        }
    }

    public class DesignTimeArchitectBusinessViewModel : ArchitectBusinessViewModel
    {
        /// <summary>
        /// Receives the same tool and the same Architect customisation as the second-chance view
        /// model above, so both views get identical inputs.
        /// </summary>
        public DesignTimeArchitectBusinessViewModel() : base(new DesignTimeTranslationUpdater(),
            new DesignTimePdfArchitectTool(), new FreeEditionProperties(new FreeEditionProperties.Customizations(PdfEditorOfferOptions.Auto, "", "", PdfEditor.Architect)))
        {
        }
    }

    public class DesignTimeDefaultInstallPathProvider : DefaultInstallPathProvider
    {
        /// <summary>
        /// Here FreeEditionProperties is built with null customizations rather than with a
        /// Customizations instance.
        /// </summary>
        public DesignTimeDefaultInstallPathProvider() : base(new FreeEditionProperties(null))
        {
        }
    }

    public class DesignTimeLicenseStatusHelper : LicenseStatusHelper
    {
        /// <summary>
        /// The license helper receives edition properties in which every member holds the default
        /// value for its type.
        /// </summary>
        public DesignTimeLicenseStatusHelper() : base(new DesignTimeEditionProperties())
        {
        }
    }

    internal class DesignTimeOfflineActivationViewModel : OfflineActivationViewModel
    {
        /// <summary>
        /// Uses an EmptyLicenseCheckerBuilder and the design-time license helper, and passes null
        /// for the last two dependencies.
        /// </summary>
        public DesignTimeOfflineActivationViewModel() : base(
            new DesignTimeTranslationUpdater(), new EmptyLicenseCheckerBuilder(),
            new DesignTimeLicenseStatusHelper(), new InteractionRequest(), null, null)
        {
        }
    }

    // Progress view
    internal class DesignTimeProgressViewModel : ProgressAdOfferViewModel
    {
        /// <summary>
        /// Combines a banner factory, a runner that raises one progress event when RunInstall is
        /// called, and a real WindowHandleProvider.
        /// </summary>
        public DesignTimeProgressViewModel() :
            base(new DefaultBannerManagerFactory(), new DesignTimeTranslationUpdater(), new DesignTimeSetupRunner(),
                new DesignTimeSetupStatusProvider(), new DesignTimeProcessStarter(), new WindowHandleProvider())
        {
        }
    }

    internal class DesignTimeErrorViewModel : ErrorViewModel
    {
        /// <summary>
        /// The error view gets a real SetupStatusProvider together with the runner, whose LogFile
        /// is empty and whose MsiErrorCode is 0.
        /// </summary>
        public DesignTimeErrorViewModel() : base(new DesignTimeTranslationUpdater(), new SetupStatusProvider(),
            new DesignTimeSetupRunner(), new UrlOpenCommand(new DesignTimeProcessStarter()))
        {
        }
    }

    public class DesignTimeTrialExpiredViewModel : TrialExpiredViewModel
    {
        /// <summary>
        /// Passes the all-default edition properties and null for the last two dependencies.
        /// </summary>
        public DesignTimeTrialExpiredViewModel() : base(new DesignTimeTranslationUpdater(), new DesignTimeEditionProperties(),
            null, null)
        {
        }
    }

    public class DesignTimeMessageViewModel : MessageViewModel
    {
        public DesignTimeMessageViewModel() : base(new DesignTimeTranslationUpdater())
        {
        }
    }

    internal class DesignTimeProxySettingsViewModel : ProxySettingsViewModel
    {
        public DesignTimeProxySettingsViewModel() : base(new DesignTimeTranslationUpdater())
        {
        }
    }

    internal class DesignTimeServiceConfigViewModelTerminalServer : ServiceConfigViewModelTerminalServer
    {
        /// <summary>
        /// The object picker here always reports no selection, so any user-picking path sees
        /// Success false and an empty name. The third and fourth arguments are null.
        /// </summary>
        public DesignTimeServiceConfigViewModelTerminalServer()
            : base(new DesignTimeTranslationUpdater(), new DesignTimeDirectoryObjectPicker(), null, null, new DesignTimeSetupStatusProvider())
        {
        }
    }

    /// <summary>
    /// Every query answers as if the file system were empty. Exists is false, enumerations and
    /// arrays have no items, path strings are empty, and CreateDirectory and GetParent return null.
    /// Every mutating method returns without doing anything.
    /// </summary>
    internal class DesignTimeDirectory : IDirectory
    {
        public IDirectoryInfo CreateDirectory(string path)
        {
            return null;
        }

        public void Delete(string path)
        {
        }

        public void Delete(string path, bool recursive)
        {
        }

        public IEnumerable<string> EnumerateDirectories(string path)
        {
            // Each call returns a new list, so one caller's changes to it never show up in later
            // results.
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern)
        {
            return new List<string>();
        }

        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern, SearchOption searchOption)
        {
            return new List<string>();
        }

        public bool Exists(string path)
        {
            return false;
        }

        /// <summary>
        /// Each time getter, the Utc variants included, wraps DateTime.Now as read at the moment of
        /// the call. The same path can therefore return a different time on each call.
        /// </summary>
        public SystemInterface.IDateTime GetCreationTime(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public SystemInterface.IDateTime GetCreationTimeUtc(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public string GetCurrentDirectory()
        {
            return "";
        }

        public string[] GetDirectories(string path)
        {
            // Empty arrays keep foreach loops and Length checks working without null checks.
            return new string[0];
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return new string[0];
        }

        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[0];
        }

        public string GetDirectoryRoot(string path)
        {
            return "";
        }

        public string[] GetFiles(string path)
        {
            return new string[0];
        }

        public string[] GetFiles(string path, string searchPattern)
        {
            return new string[0];
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return new string[0];
        }

        public string[] GetFileSystemEntries(string path)
        {
            return new string[0];
        }

        public string[] GetFileSystemEntries(string path, string searchPattern)
        {
            return new string[0];
        }

        public SystemInterface.IDateTime GetLastAccessTime(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public SystemInterface.IDateTime GetLastAccessTimeUtc(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public SystemInterface.IDateTime GetLastWriteTime(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public SystemInterface.IDateTime GetLastWriteTimeUtc(string path)
        {
            return new SystemWrapper.DateTimeWrap(DateTime.Now);
        }

        public string[] GetLogicalDrives()
        {
            return new string[0];
        }

        public SystemInterface.IO.IDirectoryInfo GetParent(string path)
        {
            return null;
        }

        public void Move(string sourceDirName, string destDirName)
        {
        }

        public void SetCreationTime(string path, SystemInterface.IDateTime creationTime)
        {
        }

        public void SetCreationTimeUtc(string path, SystemInterface.IDateTime creationTimeUtc)
        {
        }

        public void SetCurrentDirectory(string path)
        {
        }

        public void SetLastAccessTime(string path, SystemInterface.IDateTime lastAccessTime)
        {
        }

        public void SetLastAccessTimeUtc(string path, SystemInterface.IDateTime lastAccessTimeUtc)
        {
        }

        public void SetLastWriteTime(string path, SystemInterface.IDateTime lastWriteTime)
        {
        }

        public void SetLastWriteTimeUtc(string path, SystemInterface.IDateTime lastWriteTimeUtc)
        {
        }
    }

    /// <summary>
    /// Each start method either returns null or returns without starting anything. Code that uses
    /// the returned IProcess must handle null.
    /// </summary>
    internal class DesignTimeProcessStarter : IProcessStarter
    {
        public IProcess StartWithSameElevation(string fileName)
        {
            return null;
        }

        public IProcess StartWithSameElevation(string fileName, string arguments)
        {
            return null;
        }

        public IProcess StartWithSameElevation(ProcessStartInfo startInfo)
        {
            return null;
        }

        public void StartUnelevated(string fileName)
        {
        }

        public void StartUnelevated(string fileName, string arguments)
        {
        }

        public IProcess CreateProcess(ProcessStartInfo startInfo)
        {
            return null;
        }
    }

    /// <summary>
    /// Reports that no printers are present.
    /// </summary>
    internal class DesignTimePrinterHelper : IPrinterHelper
    {
        public List<string> GetPdfCreatorPrinters()
        {
            return new List<string>();
        }
    }

    /// <summary>
    /// Both methods complete at once. DownloadStringAsync yields an empty string, and
    /// DownloadFileAsync writes no file and never calls progressAction.
    /// </summary>
    internal class DesignTimeDownloader : IDownloader
    {
        public Task<string> DownloadStringAsync(string url)
        {
            return Task.FromResult("");
        }

        public Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressAction = null)
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Always returns Success false with an empty name, matching what the real picker returns on
    /// cancel.
    /// </summary>
    public class DesignTimeDirectoryObjectPicker : IDirectoryObjectPicker
    {
        public PickerResult InvokePickUser()
        {
            return new PickerResult(false, "");
        }
    }

    /// <summary>
    /// Every property is get-only with no initializer, so each reads as its type's default. That
    /// means null for strings and lists, false for flags, zero for numbers and the default value of
    /// each enum and struct.
    /// </summary>
    public class DesignTimeEditionProperties : IEditionProperties
    {
        public string ProductName { get; }
        public Edition PDFCreatorEdition { get; }
        public string EditionName { get; }
        public string InstallFolderName { get; }
        public string ApplicationFilename { get; }
        public int InstallCheckProductID { get; }
        public string PrioritySupportKey { get; }
        public PdfEditorOfferOptions OfferPdfEditor { get; }
        public PdfEditor PdfEditor { get; }
      
        public bool OfferHotFolder { get; }
        public bool OfferImages2Pdf { get; }
        public bool ShowProxyConfig { get; }
        public string UpdateInfoUrl { get; }
        public string UpdateInfoUrlSectionname { get; }
        public bool InstallPrinter { get; }
        public bool AllowSilentInDomain { get; }
        public Product LicenseProduct { get; }
        public string RevokeProductName { get; }
        public string TrialExpireDate { get; }
        public string CustomText { get; }
        public string Campaign { get;  }
        public string PdfEditorAdditionalRegParams { get; }
        public bool WriteCampaignKeysToRegistry { get; }

        public string InnoSetupInstallGuid { get; }
        public Guid MsiUpgradeCodeGuid { get; }
        public List<Guid> InCompatibleProductsMsi { get; }
        public List<string> InCompatibleProductsInnoSetup { get; }
        public string GetLicenseUrl { get; }
        public string RegistryEditionKey { get; }
        public bool IsServerEdition { get; }
    }

    /// <summary>
    /// Reports that the editor is never installed and that any file is a valid download. Download
    /// returns an empty path, the install and copy methods do nothing, and MajorVersion stays 0.
    /// </summary>
    internal class DesignTimePdfArchitectTool : IPdfEditorTool
    {
        public bool LatestVersionIsInstalled()
        {
            return false;
        }

        public bool DownloadedFileIsValid(string fileName)
        {
            return true;
        }

        public void CopyAndInstallInBackground(string installDirectory, string tempInstallerFilePath)
        {
        }

        public string CopyInstallerToInstallDir(string installDirectory, string tempInstallerFilePath)
        {
            return "";
        }

        public void SetCmpValues(PdfArchitectParameters parameters)
        {
        }

        public int MajorVersion { get; }

        /// <summary>
        /// Marked async but never awaits, so it finishes synchronously and returns an already
        /// completed task.
        /// </summary>
        public async Task<string> Download(IReadOnlyDictionary<string, string> parameters)
        {
            return "";
        }

        public void InstallInBackground(string tempInstallerFilePath)
        {
        }
    }

    /// <summary>
    /// All four paths read as null.
    /// </summary>
    internal class DesignTimeRuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public string ArchitectInstallerPath { get; }
        public string PrinterHelperPath { get; }
        public string MsiFilePath { get; }
        public string LicenseMarkdownFile { get; }
    }

    /// <summary>
    /// Settings never count as present in the registry, and storing or restoring them does nothing.
    /// </summary>
    internal class DesignTimeSettingsBackup : ISettingsBackup
    {
        public void StoreSettings()
        {
        }

        public bool SettingsExistInRegistry()
        {
            return false;
        }

        public void RestoreSettings()
        {
        }
    }

    /// <summary>
    /// Exposes a fixed version string "4.0.0", an empty log path and error code 0; InitSetup does
    /// nothing.
    /// </summary>
    internal class DesignTimeSetupRunner : ISetupRunner
    {
        public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
        public event EventHandler<string> CurrentActionChanged;

        public string VersionString { get { return "4.0.0"; } }

        public string LogFile { get { return ""; } }
        public int MsiErrorCode { get { return 0; } }

        public void InitSetup()
        {
        }

        /// <summary>
        /// Raises each event once, with an empty action text and ProgressEventArgs(0, 1), then
        /// completes with a null InstallResult. The ?. operator skips events that have no
        /// subscribers, so calling this without handlers is fine.
        /// </summary>
        public Task<InstallResult> RunInstall(UserInput userInput)
        {
            CurrentActionChanged?.Invoke(this, "");
            ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(0, 1));

            return Task.FromResult<InstallResult>(null);
        }
    }

    /// <summary>
    /// Adds nothing to SetupStatusProvider; it gives the base behaviour under its own type name.
    /// </summary>
    internal class DesignTimeSetupStatusProvider : SetupStatusProvider
    {
    }

    internal class DesignTimeUpdateManager : IUpdateManager
    {
        /// <summary>
        /// Never finds an update: it returns false at once and ignores the cancellation token.
        /// </summary>
        public Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken)
        {
            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// Both hash methods return an empty string without reading the file or the stream.
    /// </summary>
    internal class DesignTimeHashHelper : IHashHelper
    {
        public string GetMd5FileHash(string filename)
        {
            return "";
        }

        public string GetMd5Hash(Stream stream)
        {
            return "";
        }
    }

    /// <summary>
    /// ApplyRestrictions leaves its input unchanged. GenerateDefaultUserInput returns a new
    /// UserInput with its own defaults on each call.
    /// </summary>
    internal class DesignTimeUserInputHelper : IUserInputHelper
    {
        public void ApplyRestrictions(UserInput userInput)
        {
        }

        public UserInput GenerateDefaultUserInput()
        {
            return new UserInput();
        }
    }
}
