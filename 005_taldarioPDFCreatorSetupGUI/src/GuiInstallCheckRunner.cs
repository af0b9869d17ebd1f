/*
 * Gathers data about one setup run and hands it to the install check helper for reporting.
 * InitializeInstallCheckData is meant to run before the install, since it records the start time
 * and the PDF Architect version already present. Run comes afterwards and reads the shared
 * SetupStatus and the final UserInput. It maps the setup's status onto the install check's own
 * exit status, exit reason and component list. Any exception inside Run is swallowed, so a
 * reporting failure does not stop the setup.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using ProjectConstants;
using System;
using System.Collections.Generic;
using InstallCheck = taldario.PDFCreator.Setup.Shared.Helper.InstallCheck;

namespace taldario.PDFCreator.Setup.GUI
{
    public class GuiInstallCheckRunner : IGuiInstallCheckRunner
    {
        private readonly IInstallCheckHelper _installCheckHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly ICurrentVersionHelper _versionHelper;
        /// <summary>
        /// _startTime and _alreadyInstalledPdfArchitectVersion are filled only by
        /// InitializeInstallCheckData and keep their default values if Run is called first.
        /// </summary>
        private DateTime _startTime;
        private Version _alreadyInstalledPdfArchitectVersion;
        private InstallProperties _installProperties;
        private readonly IMachineInfoHelper _machineInfoHelper;
        private readonly IPDFCreatorRegistryHelper _pdfCreatorRegistryHelper;

        public GuiInstallCheckRunner(ISetupStatusProvider setupStatusProvider, IEditionProperties editionProperties,
            ICurrentVersionHelper versionHelper,
            InstallProperties installProperties, IMachineInfoHelper machineInfoHelper,
            IPDFCreatorRegistryHelper pdfCreatorRegistryHelper, IInstallCheckHelper installCheckHelper)
        {
            _installProperties = installProperties;
            _machineInfoHelper = machineInfoHelper;
            _pdfCreatorRegistryHelper = pdfCreatorRegistryHelper;
            _setupStatusProvider = setupStatusProvider;
            _editionProperties = editionProperties;
            _versionHelper = versionHelper;
            _installCheckHelper = installCheckHelper;
        }

        public void InitializeInstallCheckData()
        {
            _startTime = DateTime.Now;
            // Read before installing, so a version put in place by this setup is not reported as
            // the one already installed.
            _alreadyInstalledPdfArchitectVersion = _machineInfoHelper.GetInstalledPdfArchitectVersion();
            // Passes the edition's campaign to the registry helper; VerySilentInstaller later
            // passes the license's campaign to the same call, after this one.
            _pdfCreatorRegistryHelper.WriteCampaignIfNotEmpty(_editionProperties.Campaign);
        }

        public void Run(UserInput userInput)
        {
            try
            {
                var status = _setupStatusProvider.Status;

                if (status.ExitReason == ExitReason.SameOrHigherVersionInstalled)
                {
                    // there is no error and should not count as installer aboard
                    return;
                }

                var language = userInput.LanguageIso2LetterCode;
                var isUpdate = status.IsUpdate;

                // Taken from the user's selection, not from checking what was actually installed.
                var pdfArchitectWasInstalled = userInput.PdfArchitectIsSelected;
                var serverInstallation = false;
                var advancedSettingsClicked = userInput.UserOpenedAdvancedSettings;
                // The workflow step reached, sent as a number through the enum's underlying value.
                var lastPageId = (int)_setupStatusProvider.Status.CurrentStep;
                // The setup program id that the report gives.
                var setupProgramId = 3;

                // The fourth argument is always an empty string, and serverInstallation is always
                // false for this setup.
                var installCheckProperties = new InstallCheckProperties(_editionProperties.InstallCheckProductID,
                    _versionHelper.GetApplicationVersion(),
                    language, string.Empty, isUpdate, pdfArchitectWasInstalled, userInput.PdfArchitectSecondChanceSelection,
                    serverInstallation, advancedSettingsClicked, lastPageId, setupProgramId, _installProperties.InstallId);

                var components = GetSetupComponents(userInput);
                var installStatus = GetExitStatus(status);
                var installExitReason = GetExitReason(status);

                _installCheckHelper.Run(installCheckProperties, _alreadyInstalledPdfArchitectVersion,
                    userInput.ProxySettings, userInput.SetupMode, components,
                    installStatus, installExitReason, _startTime);
            }
            catch
            {
                // We do not care about InstallCheck failures, because the installation should continue in any case
            }
        }

        private InstallCheck.ExitReason GetExitReason(SetupStatus setupStatus)
        {
            // Both multi-session restrictions map to IncompatibleWindow. Any reason not listed
            // here, Success included, is reported as UserInput.
            if (setupStatus.ExitReason == ExitReason.TerminalServerEditionIsRequired)
                return InstallCheck.ExitReason.IncompatibleWindow;
            if (setupStatus.ExitReason == ExitReason.EditionNotValidForMultiSession)
                return InstallCheck.ExitReason.IncompatibleWindow;
            if (setupStatus.ExitReason == ExitReason.InCompatibleProgramInstalled)
                return InstallCheck.ExitReason.IncompatiblePdfArchitectInstalled;

            return InstallCheck.ExitReason.UserInput;
        }

        private InstallCheck.ExitStatus GetExitStatus(SetupStatus status)
        {
            // SuccessWithProblems maps to UnknownProblem. Any other non-success result is split by
            // IsCompleted: a Failed result after completion reports FailedDuringInstall, while a
            // run that never completed reports AbortedDuringInstall.
            switch (status.Result)
            {
                case SetupResult.SuccessWithProblems:
                    return InstallCheck.ExitStatus.UnknownProblem;
                case SetupResult.Success:
                    return InstallCheck.ExitStatus.Success;
                default:
                    if (status.IsCompleted)
                        return InstallCheck.ExitStatus.FailedDuringInstall;
                    return InstallCheck.ExitStatus.AbortedDuringInstall;
            }
        }

        /// <summary>
        /// Rebuilds the component list from the selection flags in a fixed order (PdfArchitect,
        /// HotFolder, Images2PDF); an empty list means none were selected.
        /// </summary>
        private IList<string> GetSetupComponents(UserInput userInput)
        {
            IList<string> resultingComponents = new List<string>();

            if (userInput.PdfArchitectIsSelected)
                resultingComponents.Add(FeatureConstants.PdfArchitect.Name);
            if (userInput.HotFolderIsSelected)
                resultingComponents.Add(FeatureConstants.HotFolder.Name);
            if (userInput.Images2PdfIsSelected)
                resultingComponents.Add(FeatureConstants.Images2PDF.Name);

            return resultingComponents;
        }
    }
}
