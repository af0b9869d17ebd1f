/*
 * Reports the setup's outcome through IInstallCheck and passes the returned install id on to PDF
 * Architect and, for some editions, to the registry. InitializeInstallCheckData must run at the
 * start of setup, since it records the start time and the PDF Architect version found before this
 * setup changes anything. Run is called at the end and reads the shared setup status and the final
 * user input. Reporting failures never reach the caller unless a debugger is attached.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI
{
    public class InstallCheckRunner : IInstallCheckRunner
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IPdfArchitectTool _pdfArchitectTool;
        private readonly IMachineInfoHelper _machineInfoHelper;
        private readonly IRegistry _registry;
        private readonly IInstallCheck _installCheck;
        /// <summary>
        /// Captured at initialization, before this setup installs its own PDF Architect, so the
        /// report reflects the machine's earlier state.
        /// </summary>
        private Version _alreadyInstalledPdfArchitectVersion;
        private DateTime _startTime;

        public InstallCheckRunner(ISetupStatusProvider setupStatusProvider, IEditionProperties editionProperties, IPDFCreatorVersionHelper versionHelper,
            IPdfArchitectTool pdfArchitectTool, IMachineInfoHelper machineInfoHelper, IRegistry registry, IInstallCheck installCheck)
        {
            _setupStatusProvider = setupStatusProvider;
            _editionProperties = editionProperties;
            _versionHelper = versionHelper;
            _pdfArchitectTool = pdfArchitectTool;
            _machineInfoHelper = machineInfoHelper;
            _registry = registry;
            _installCheck = installCheck;
        }

        public void InitializeInstallCheckData()
        {
            // Run uses this to compute the setup duration in whole seconds.
            _startTime = DateTime.Now;
            _alreadyInstalledPdfArchitectVersion = _machineInfoHelper.GetInstalledPdfArchitectVersion();
        }

        public void Run(UserInput userInput)
        {
            try
            {
                var setupStatus = _setupStatusProvider.Status;

                // With a same or higher version already installed, nothing is reported and no
                // install id is written.
                if (setupStatus.ExitReason == ExitReason.SameOrHigherVersionInstalled)
                    return;

                var languageIsoCode = userInput.LanguageIso2LetterCode;
                var isUpdate = setupStatus.IsUpdate;
                var hasPdfArchitect = userInput.PdfArchitectIsSelected;
                var serverInstallation = false;
                var hasAdvancedSetupSettings = userInput.UserOpenedAdvancedSettings;
                var exitStatus = GetExitStatus(setupStatus);
                var exitReason = GetExitReason(setupStatus);
                // The current workflow step is sent as its enum's integer value in the lastPageId
                // slot.
                var lastPageId = (int)_setupStatusProvider.Status.CurrentStep;
                // Truncated toward zero, e.g. 95.7 elapsed seconds are reported as 95.
                var setupDuration = ((int)(DateTime.Now - _startTime).TotalSeconds);
                var setupProgramId = 3;
                var setupComponents = GetSetupComponents(userInput);
                var campaign = _editionProperties.Campaign;

                // Two of the fields are passed as empty strings, and the server installation flag
                // is always false here.
                var properties = new InstallCheckProperties(
                    _editionProperties.InstallCheckProductID, _versionHelper.GetApplicationVersion(),
                    languageIsoCode,
                    string.Empty, isUpdate, hasPdfArchitect, userInput.PdfArchitectSecondChanceSelection, serverInstallation, hasAdvancedSetupSettings, lastPageId, setupProgramId, string.Empty);

                // The builder reads the machine facts and counts an installed PDF Architect as latest
                // when its major version is at least the bundled one.
                var runtimeProperties = new SetupRuntimePropertiesBuilder(_machineInfoHelper, new Kernel32(), new TerminalServerDetection(), ArchitectureHelperSingleton.Instance)
                    .BuildSetupRuntimeProperties(_alreadyInstalledPdfArchitectVersion, userInput.ProxySettings, userInput.SetupMode, setupComponents);

                // The duration goes in as whole seconds, and the returned result supplies the
                // InstallId used below.
                var result = _installCheck.RunInstallCheck(properties, runtimeProperties, campaign, exitStatus, exitReason, TimeSpan.FromSeconds(setupDuration));

                // The install id is prefixed with pdfc_, e.g. an id abc gives pdfc_abc. It is
                // passed with the campaign when the edition has one, otherwise with the update
                // flag.
                if (userInput.PdfArchitectIsSelected)
                {
                    var parameters = string.IsNullOrWhiteSpace(campaign)
                        ? PdfArchitectParameters.CreateFromWithoutCampaign("pdfc_" + result.InstallId, setupStatus.IsUpdate)
                        : PdfArchitectParameters.CreateFromCampaign(campaign, "pdfc_" + result.InstallId);
                    _pdfArchitectTool.SetCmpValues(parameters);
                }

                // Only editions flagged for it store the install id in the registry.
                if (_editionProperties.WriteCampaignKeysToRegistry)
                    new PDFCreatorRegistryParams(_editionProperties, _registry).WriteUuid(result.InstallId);
            }
            catch
            {
                // All exceptions, including those escaping SetCmpValues or the registry write, are
                // swallowed, so the caller's exit reason is unaffected; under a debugger they are
                // rethrown.
                if (Debugger.IsAttached)
                    throw;
            }
        }

        /// <summary>
        /// Only these two reasons are forwarded, and every other exit reason is reported as Default.
        /// </summary>
        private InstallCheck.ExitReason GetExitReason(SetupStatus setupStatus)
        {
            if (setupStatus.ExitReason == ExitReason.TerminalServerEditionIsRequired)
                return InstallCheck.ExitReason.TerminalServer;

            if (setupStatus.ExitReason == ExitReason.InCompatibleProgramInstalled)
                return InstallCheck.ExitReason.InCompatibleProgramInstalled;

            return InstallCheck.ExitReason.Default;
        }

        /// <summary>
        /// Any result other than the two successes counts as FAILED when the setup completed, and
        /// as CANCELLED otherwise.
        /// </summary>
        private InstallCheck.ExitStatus GetExitStatus(SetupStatus status)
        {
            switch (status.Result)
            {
                // The two success results map directly, regardless of IsCompleted.
                case SetupResult.SuccessWithProblems:
                    return InstallCheck.ExitStatus.SUCCESS_WPROB;
                case SetupResult.Success:
                    return InstallCheck.ExitStatus.SUCCESS;
            }

            return status.IsCompleted ? InstallCheck.ExitStatus.FAILED : InstallCheck.ExitStatus.CANCELLED;
        }

        private IList<string> GetSetupComponents(UserInput userInput)
        {
            // Components are listed in the fixed order PdfArchitect, HotFolder, Images2PDF; with
            // none selected the list is empty.
            var setupComponents = new List<string>();

            if (userInput.PdfArchitectIsSelected)
                setupComponents.Add(ProjectConstants.FeatureConstants.PdfArchitect.Name);

            if (userInput.HotFolderIsSelected)
                setupComponents.Add(ProjectConstants.FeatureConstants.HotFolder.Name);

            if (userInput.Images2PdfIsSelected)
                setupComponents.Add(ProjectConstants.FeatureConstants.Images2PDF.Name);

            return setupComponents;
        }
    }
}
