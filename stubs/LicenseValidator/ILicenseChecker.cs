// Stand-in for the licence validator's ILicenseChecker: online activation of a licence key.
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public interface ILicenseChecker
    {
        Option<Activation, LicenseError> ActivateWithKey(string licenseKey);

        Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey);

        void SaveActivation(Activation activation);

        Option<string> GetSavedLicenseKey();
    }
}
