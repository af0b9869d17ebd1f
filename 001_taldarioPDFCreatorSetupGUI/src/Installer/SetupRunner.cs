/*
 * Runs one install and reports it. The constructor subscribes once to the WixSharp wrapper and
 * re-raises its progress and action events with their values attached. InitSetup must run before
 * RunInstall, because the wrapper's installed state, version and log path come from it. RunInstall
 * announces the action and notes the PDFCreator printers present before the MSI run. It then
 * starts the MSI install and awaits its completion event and maps the MSI code to an
 * InstallResult. After a successful run it reinstalls the printers the MSI removed and starts PDF
 * Architect in the background.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.Installer;

/// <summary>
/// Installs the MSI package, then the printers and, when selected, PDF Architect.
/// </summary>
public class SetupRunner : ISetupRunner
{
    /// <summary>
    /// ERROR_SUCCESS_REBOOT_REQUIRED: installed, but a restart is pending.
    /// </summary>
    private const int MsiRebootRequired = 3010;

    /// <summary>
    /// ERROR_PRODUCT_VERSION: another version of the product is already installed.
    /// </summary>
    private const int MsiOtherVersionInstalled = 1638;

    private readonly IWixSharpSetup _wixSharpSetup;
    private readonly ISetupParamsHelper _setupParamsHelper;
    private readonly IPrinterInstaller _printerInstaller;
    private readonly IPrinterHelper _printerHelper;
    private readonly IPdfArchitectTool _pdfArchitectTool;
    private readonly IEditionProperties _editionProperties;
    private readonly SetupRunnerTranslation _translation;

    public SetupRunner(IWixSharpSetup wixSharpSetup, ISetupParamsHelper setupParamsHelper,
        IPrinterInstaller printerInstaller, IPrinterHelper printerHelper, IPdfArchitectTool pdfArchitectTool,
        IEditionProperties editionProperties, ITranslationFactory translationFactory)
    {
        _wixSharpSetup = wixSharpSetup;
        _setupParamsHelper = setupParamsHelper;
        _printerInstaller = printerInstaller;
        _printerHelper = printerHelper;
        _pdfArchitectTool = pdfArchitectTool;
        _editionProperties = editionProperties;
        _translation = translationFactory.CreateTranslation<SetupRunnerTranslation>();

        // These handlers stay attached for the runner's lifetime and fire on the wrapper's
        // background thread.
        _wixSharpSetup.ProgressChanged += (sender, args) => ProgressPercentageChanged?.Invoke(this,
            new ProgressEventArgs(_wixSharpSetup.ProgressCurrentPosition, _wixSharpSetup.ProgressTotal));
        _wixSharpSetup.ActionStarted += (sender, args) => CurrentActionChanged?.Invoke(this, _wixSharpSetup.CurrentActionName);
    }

    public string VersionString => _wixSharpSetup.ProductVersion;

    public string LogFile => _wixSharpSetup.LogFile;

    public int MsiErrorCode => _wixSharpSetup.MsiErrorCode;

    public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;

    public event EventHandler<string> CurrentActionChanged;

    public void InitSetup()
    {
        _wixSharpSetup.InitSetup();
    }

    /// <summary>
    /// A failed MSI run ends here with SetupResult.Failed; printers and PDF Architect follow only an installed
    /// product. A failed printer install still counts as installed, with problems.
    /// </summary>
    public async Task<InstallResult> RunInstall(UserInput userInput)
    {
        // IsCurrentlyInstalled comes from InitSetup, so the update message appears only when a
        // related product was found there.
        CurrentActionChanged?.Invoke(this, _wixSharpSetup.IsCurrentlyInstalled
            ? _translation.GetUpdatingExistingInstallation(_editionProperties.EditionName)
            : _translation.InstallingApplication);

        // Removing an older version removes its printers; the ones the new version does not bring back are
        // added again.
        var printersBefore = _printerHelper.GetPdfCreatorPrinters();

        // The handler is attached before StartInstall so completion cannot be missed. TrySetResult
        // ignores any repeated raise, and detaching afterwards keeps handlers from building up
        // over several runs.
        var setupComplete = new TaskCompletionSource<bool>();
        EventHandler onSetupComplete = (sender, args) => setupComplete.TrySetResult(true);
        _wixSharpSetup.SetupComplete += onSetupComplete;
        _wixSharpSetup.StartInstall(_setupParamsHelper.GetSetupArgs(userInput));
        await setupComplete.Task;
        _wixSharpSetup.SetupComplete -= onSetupComplete;

        var msiErrorCode = _wixSharpSetup.MsiErrorCode;
        // Codes 0 and 3010 go on to the printers. 1638 ends as SameOrHigherVersionInstalled and
        // any other nonzero code as GenericMsiError, both with SetupResult.Failed.
        if (msiErrorCode != 0 && msiErrorCode != MsiRebootRequired)
        {
            var exitReason = msiErrorCode == MsiOtherVersionInstalled
                ? ExitReason.SameOrHigherVersionInstalled
                : ExitReason.GenericMsiError;
            return new InstallResult(msiErrorCode, exitReason, SetupResult.Failed);
        }

        CurrentActionChanged?.Invoke(this, _translation.InstallingPrinter);
        // Set difference: with printers {A, B} before and {A} after the MSI run, only B is handed
        // to the printer installer.
        var missingPrinters = printersBefore.Except(_printerHelper.GetPdfCreatorPrinters());
        var printersInstalled =
            await _printerInstaller.InstallOrUpdatePrinterIfRequired(userInput.InstallDirectory, missingPrinters);

        // Started without awaiting, so PDF Architect's outcome never changes the InstallResult.
        if (userInput.PdfArchitectIsSelected)
            _pdfArchitectTool.CopyAndInstallInBackground(userInput);

        // A printer failure takes precedence over the reboot code: the exit reason becomes
        // PrinterError even when the code is 3010.
        if (!printersInstalled)
            return new InstallResult(msiErrorCode, ExitReason.PrinterError, SetupResult.SuccessWithProblems);

        // Example: code 0 gives Success; code 3010 gives Success as the exit reason but
        // SuccessWithProblems as the result.
        var setupResult = msiErrorCode == 0 ? SetupResult.Success : SetupResult.SuccessWithProblems;
        return new InstallResult(msiErrorCode, ExitReason.Success, setupResult);
    }
}
