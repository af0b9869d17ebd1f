/*
 * Installs without any window. It checks the license, the install directory and the optional
 * service account from the user input, in that order. At the first failure it stops with a
 * matching ExitReason; otherwise it runs the install through the setup runner and returns that
 * run's exit reason.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;
using NLog;

namespace taldario.PDFCreator.Setup.GUI
{
    public class VerySilentInstaller : IVerySilentInstaller
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ISetupRunner _setupRunner;
        private readonly IInstallDirectoryHelper _installDirectoryHelper;
        private readonly IServiceLogonCheckHelper _serviceLogonCheckHelper;
        private readonly IPDFCreatorRegistryHelper _pdfCreatorRegistryHelper;

        public VerySilentInstaller(ILicenseCheckerBuilder licenseCheckerBuilder,
            ILicenseStatusHelper licenseStatusHelper,
            ISetupRunner setupRunner,
            IInstallDirectoryHelper installDirectoryHelper,
            IServiceLogonCheckHelper serviceLogonCheckHelper,
            IPDFCreatorRegistryHelper pdfCreatorRegistryHelper)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _setupRunner = setupRunner;
            _installDirectoryHelper = installDirectoryHelper;
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
            _pdfCreatorRegistryHelper = pdfCreatorRegistryHelper;
        }

        public async Task<ExitReason> Run(UserInput userInput)
        {
            if (!DoLicenseCheck(userInput))
                return ExitReason.LicenseCheckFailed;

            if (!_installDirectoryHelper.CheckAccess(userInput.InstallDirectory))
                return ExitReason.NoAccessToInstallPath;

            if (!CheckServiceLogon(userInput))
                return ExitReason.InvalidServiceLogon;

            var status = await _setupRunner.RunInstall(userInput);

            return status.ExitReason;
        }

        private bool DoLicenseCheck(UserInput userInput)
        {
            // With the EmptyLicenseCheckerBuilder no activation is attempted and the check passes.
            if (_licenseCheckerBuilder is EmptyLicenseCheckerBuilder)
                return true;

            var licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings);
            // Activation is tried without being stored, so an invalid key leaves nothing saved;
            // the result is then turned into a status with translated messages.
            var activationOption = licenseChecker.ActivateWithoutSaving(userInput.LicenseKey);
            var status = _licenseStatusHelper.DetermineLicenseStatus(activationOption, new ActivationTranslation());

            if (!status.LicenseIsValid)
            {
                Logger.Error("License check failed: " + status.StatusString);
                return false;
            }

            // Only reached with a valid license: the license's campaign goes to the registry
            // helper, and the activation is saved when one was returned. This happens before the
            // directory and service checks, so a later failure in Run still leaves the activation
            // saved.
            _pdfCreatorRegistryHelper.WriteCampaignIfNotEmpty(status.Campaign);

            activationOption.MatchSome(a => licenseChecker.SaveActivation(a));

            return true;
        }

        private bool CheckServiceLogon(UserInput userInput)
        {
            // An empty or whitespace username means no service account was requested, so no logon
            // is tried and the password is ignored.
            if (string.IsNullOrWhiteSpace(userInput.ServiceUsername))
                return true;

            return _serviceLogonCheckHelper.CanLogon(userInput.ServiceUsername, userInput.ServicePassword);
        }
    }
}
