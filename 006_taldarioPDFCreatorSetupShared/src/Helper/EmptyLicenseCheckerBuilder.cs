using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The builder of editions without licensing: its presence turns the licence check off, and it has no checker.
    /// </summary>
    public class EmptyLicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings)
        {
            return null;
        }

        public IOfflineActivator GetOfflineActivator()
        {
            return null;
        }
    }
}
