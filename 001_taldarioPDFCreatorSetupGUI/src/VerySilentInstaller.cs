/*
 * Runs an installation without a user interface from a prepared UserInput. Run checks in a fixed
 * order: license, then access to the install directory, then service logon. It returns the
 * matching ExitReason at the first failure, so later checks and the install run only when every
 * earlier check passed. Only then is the setup runner awaited, and its ExitReason is passed back
 * unchanged.
 */
using System.Threading.Tasks;
using NLog;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Logger = NLog.Logger;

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

        public VerySilentInstaller(ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper, ISetupRunner setupRunner,
            IInstallDirectoryHelper installDirectoryHelper, IServiceLogonCheckHelper serviceLogonCheckHelper)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _setupRunner = setupRunner;
            _installDirectoryHelper = installDirectoryHelper;
            _serviceLogonCheckHelper = serviceLogonCheckHelper;
        }

        public async Task<ExitReason> Run(UserInput userInput)
        {
            if (!DoLicenseCheck(userInput))
                return ExitReason.LicenseCheckFailed;

            if (!_installDirectoryHelper.CheckAccess(userInput.InstallDirectory))
                return ExitReason.NoAccessToInstallPath;

            if (!CheckServiceLogon(userInput))
                return ExitReason.InvalidServiceLogon;

            var setupRunnerResult = await _setupRunner.RunInstall(userInput);

            return setupRunnerResult.ExitReason;
        }

        private bool DoLicenseCheck(UserInput userInput)
        {
            // With an EmptyLicenseCheckerBuilder the check passes without any activation attempt.
            if (_licenseCheckerBuilder is EmptyLicenseCheckerBuilder)
                return true;

            var licenseChecker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings);

            // The activation result is kept in memory first and saved only after the status check
            // below accepts it, so an invalid license leaves no saved activation.
            var activationResult = licenseChecker.ActivateWithoutSaving(userInput.LicenseKey);

            var licenseStatus = _licenseStatusHelper.DetermineLicenseStatus(activationResult, new ActivationTranslation());
            if (!licenseStatus.LicenseIsValid)
            {
                Logger.Error("License check failed: " + licenseStatus.StatusString);
                return false;
            }

            // MatchSome saves only when the result holds a value; an empty result still returns
            // true once its status was judged valid.
            activationResult.MatchSome(a => { licenseChecker.SaveActivation(a); });

            return true;
        }

        private bool CheckServiceLogon(UserInput userInput)
        {
            if (string.IsNullOrWhiteSpace(userInput.ServiceUsername))
            {
                return true; // service user name unused, no need to check
            }

            // Only non-blank user names reach the logon check, and the password, even an empty
            // one, is passed as entered.
            return _serviceLogonCheckHelper.CanLogon(userInput.ServiceUsername, userInput.ServicePassword);
        }
    }
}
