/*
 * Maps an activation-or-error option to a licence status and takes its text from the given
 * translation.
 */
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Only an activation is a valid licence; every licence error is invalid with its own text.
    /// </summary>
    public class LicenseStatusHelper : ILicenseStatusHelper
    {
        public LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activation, ActivationTranslation translation)
        {
            // Match runs exactly one branch: some when the option holds an Activation, none with
            // the error otherwise. The activation itself is not inspected.
            return activation.Match(
                some: a => new LicenseStatus(true, translation.LicenseIsValid),
                none: error => new LicenseStatus(false, GetErrorText(error, translation)));
        }

        /// <summary>
        /// Only NoServerConnection gets its own message. Every other LicenseError value shows
        /// InvalidActivation.
        /// </summary>
        private string GetErrorText(LicenseError error, ActivationTranslation translation)
        {
            if (error == LicenseError.NoServerConnection)
                return translation.NoServerConnection;

            return translation.InvalidActivation;
        }
    }
}
