using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Builds the license checker of the licensed editions: it checks keys and activations against the license server.
    /// </summary>
    public class LicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings)
        {
            return new LicenseServer();
        }

        public IOfflineActivator GetOfflineActivator()
        {
            return new LicenseServer();
        }
    }
}
