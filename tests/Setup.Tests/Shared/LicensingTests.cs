/*
 * Checks that a license check which produced an error instead of an activation becomes an invalid
 * status, with its text taken from the activation translation.
 */
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Xunit;

namespace Setup.Tests.Shared
{
    public class LicensingTests
    {
        private readonly ActivationTranslation _translation = new ActivationTranslation();
        private readonly LicenseStatusHelper _statusHelper = new LicenseStatusHelper();

        [Theory]
        [InlineData(LicenseError.NoServerConnection, "The license server could not be reached. Please check your internet connection and proxy settings.")]
        [InlineData(LicenseError.InvalidActivation, "The license could not be activated.")]
        public void DetermineLicenseStatus_AnErrorIsInvalidWithItsText(LicenseError error, string text)
        {
            // Option.None carrying the error is the failure case that DetermineLicenseStatus maps
            // to that error's text.
            var status = _statusHelper.DetermineLicenseStatus(Option.None<Activation, LicenseError>(error), _translation);

            Assert.False(status.LicenseIsValid);
            Assert.Equal(text, status.StatusString);
        }
    }
}
