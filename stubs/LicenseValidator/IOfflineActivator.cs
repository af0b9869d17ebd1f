// Stand-in for the licence validator's IOfflineActivator: activation through a string exchanged by hand.
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public interface IOfflineActivator
    {
        string BuildOfflineActivationString(string licenseKey);

        Option<Activation, LicenseError> ValidateOfflineActivationString(string offlineActivationString);

        void SaveActivation(Activation activation);
    }
}
