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
    /// <summary>
    /// Sends the outcome report after setup and, from the returned install id, writes campaign
    /// values for PDF Architect and optionally the uuid.
    /// </summary>
    public class InstallCheckRunner : IInstallCheckRunner
    {
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IPdfArchitectTool _pdfArchitectTool;
        private readonly IMachineInfoHelper _machineInfoHelper;
        private readonly IRegistry _registry;
        private bool _latestPdfArchitectInstalled;
        private Version _alreadyInstalledpdfArchitectVersion;
        private DateTime _startTime;

        public InstallCheckRunner(ISetupStatusProvider setupStatusProvider, IEditionProperties editionProperties, IPDFCreatorVersionHelper versionHelper,
            IPdfArchitectTool pdfArchitectTool, IMachineInfoHelper machineInfoHelper, IRegistry registry)
        {
            _setupStatusProvider = setupStatusProvider;
            _editionProperties = editionProperties;
            _versionHelper = versionHelper;
            _pdfArchitectTool = pdfArchitectTool;
            _machineInfoHelper = machineInfoHelper;
            _registry = registry;
        }

        /// <summary>
        /// This must run at setup start. The start time is the base for the reported duration, and
        /// the installed PDF Architect version must be read before this setup can install one.
        /// </summary>
        public void InitializeInstallCheckData()
        {
            _startTime = DateTime.Now;
            _alreadyInstalledpdfArchitectVersion = _machineInfoHelper.GetInstalledPdfArchitectVersion();
            _latestPdfArchitectInstalled = false;
            if (_alreadyInstalledpdfArchitectVersion != null)
            {
                // Only major versions are compared: installed 9.3 with bundled major 9 counts as
                // latest, and so does any higher major.
                _latestPdfArchitectInstalled = _alreadyInstalledpdfArchitectVersion.Major >= _pdfArchitectTool.PdfArchitectMajorVersion;
            }            
        }

        public void Run(UserInput userInput)
        {
            try
            {
                var setupStatus = _setupStatusProvider.Status;

                // Nothing is reported and nothing is written when the same or a higher version is
                // already installed.
                if (setupStatus.ExitReason == ExitReason.SameOrHigherVersionInstalled)
                    return;

                var languageIsoCode = userInput.LanguageIso2LetterCode;
                var isUpdate = setupStatus.IsUpdate;
                var hasPdfArchitect = userInput.PdfArchitectIsSelected;
                var hasPc7 = false;
                var hasAdvancedSetupSettings = userInput.UserOpenedAdvancedSettings;
                var exitStatus = GetExitStatus(setupStatus);
                var exitReason = GetExitReason(setupStatus);
                var setupTotalProgressValue = (int)_setupStatusProvider.Status.CurrentStep;
                // Whole seconds since InitializeInstallCheckData, truncated: 95.8 s becomes 95.
                var setupDuration = ((int)(DateTime.Now - _startTime).TotalSeconds);
                var dotNetFrameworkVersion = 3;
                var setupComponents = GetSetupComponents(userInput);
                var campaign = _editionProperties.Campaign;

                var properties = new InstallCheckProperties(
                    _editionProperties.InstallCheckProductID, _versionHelper.GetApplicationVersion(),
                    languageIsoCode,
                    string.Empty, string.Empty, campaign, isUpdate, hasPdfArchitect, userInput.PdfArchitectSecondChanceSelection, hasPc7, hasAdvancedSetupSettings, exitStatus, setupTotalProgressValue, setupDuration, dotNetFrameworkVersion, exitReason);

                var terminalServerDetection = new TerminalServerDetection();
                var runtimeProperties = new SetupRuntimeProperties(
                    proxyAddress: userInput.ProxySettings.ProxyAddress, proxyUser: userInput.ProxySettings.ProxyUsername, proxyPassword: userInput.ProxySettings.ProxyPassword,
                    latestPdfArchitectInstalled: _latestPdfArchitectInstalled, installedPdfArchitectVersion: _alreadyInstalledpdfArchitectVersion,
                    selectedSetupComponents: string.Join(",", setupComponents),
                    silentMode: userInput.SetupMode, is64BitOs: Environment.Is64BitOperatingSystem, isTerminalServer: terminalServerDetection.IsTerminalServer(),
                    machineInfoHelper: new MachineInfoHelper(), kernel32: new Kernel32());

                var installCheckHelper = new InstallCheckHelper(runtimeProperties, new WebRequestSender(), _pdfArchitectTool.PdfArchitectMajorVersion);
                var result = installCheckHelper.RunInstallCheck(properties);

                if (userInput.PdfArchitectIsSelected)
                {
                    // The install id is prefixed with "pdfc_", so id "123" becomes "pdfc_123".
                    // Without a campaign the update flag is passed instead.
                    var parameters = string.IsNullOrWhiteSpace(campaign)
                        ? PdfArchitectParameters.CreateFromWithoutCampaign("pdfc_" + result.InstallId, setupStatus.IsUpdate)
                        : PdfArchitectParameters.CreateFromCampaign(campaign, "pdfc_" + result.InstallId);
                    _pdfArchitectTool.SetCmpValues(parameters);
                }

                // The uuid is written only for editions configured to do so.
                if (_editionProperties.WriteCampaignKeysToRegistry)
                    new PDFCreatorRegistryParams(_editionProperties, _registry).WriteUuid(result.InstallId);
            }
            catch
            {
                // Failures are swallowed so reporting never changes the setup's exit reason. They
                // surface only while a debugger is attached.
                if (Debugger.IsAttached)
                    throw;
            }
        }

        /// <summary>
        /// Only these two reasons are forwarded, and every other exit reason is reported as None.
        /// </summary>
        private InstallCheckHelper.ExitReason GetExitReason(SetupStatus setupStatus)
        {
            if (setupStatus.ExitReason == ExitReason.TerminalServerEditionIsRequired)
                return InstallCheckHelper.ExitReason.TerminalServerEditionRequired;

            if (setupStatus.ExitReason == ExitReason.InCompatibleProgramInstalled)
                return InstallCheckHelper.ExitReason.InCompatibleProgramInstalled;

            return InstallCheckHelper.ExitReason.None;
        }

        /// <summary>
        /// Any result other than the two successes counts as Cancel when the setup completed, and
        /// as AbortByUser otherwise.
        /// </summary>
        private InstallCheckHelper.ExitStatus GetExitStatus(SetupStatus status)
        {
            switch (status.Result)
            {
                case SetupResult.SuccessWithProblems:
                    return InstallCheckHelper.ExitStatus.SuccessWithProblems;
                case SetupResult.Success:
                    return InstallCheckHelper.ExitStatus.Success;
            }

            return status.IsCompleted ? InstallCheckHelper.ExitStatus.Cancel : InstallCheckHelper.ExitStatus.AbortByUser;
        }

        /// <summary>
        /// The order is always PDF Architect, hot folder, Images2PDF, whatever order the command
        /// line used.
        /// </summary>
        private IList<string> GetSetupComponents(UserInput userInput)
        {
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
