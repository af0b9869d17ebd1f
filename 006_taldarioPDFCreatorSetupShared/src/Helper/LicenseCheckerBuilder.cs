using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Builds the licence checker of the licensed editions. The licence server here is the stand-in, which refuses every activation.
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
