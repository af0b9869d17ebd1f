// Stand-in for the licence server: it ALWAYS refuses, so no key, setting or date can pass a licence check.
using Optional;
using taldario.LicenseValidator.Interface.Data;

namespace taldario.LicenseValidator.Interface
{
    public class LicenseServer : ILicenseChecker, IOfflineActivator
    {
        public Option<Activation, LicenseError> ActivateWithKey(string licenseKey)
        {
            return Option.None<Activation, LicenseError>(LicenseError.NoServerConnection);
        }

        public Option<Activation, LicenseError> ActivateWithoutSaving(string licenseKey)
        {
            return Option.None<Activation, LicenseError>(LicenseError.NoServerConnection);
        }

        public Option<Activation, LicenseError> ValidateOfflineActivationString(string offlineActivationString)
        {
            return Option.None<Activation, LicenseError>(LicenseError.InvalidActivation);
        }

        public string BuildOfflineActivationString(string licenseKey)
        {
            return "OFFLINE:" + licenseKey;
        }

        /// <summary>
        /// No activation can exist, so there is nothing to save.
        /// </summary>
        public void SaveActivation(Activation activation)
        {
        }

        public Option<string> GetSavedLicenseKey()
        {
            return Option.None<string>();
        }
    }
}
