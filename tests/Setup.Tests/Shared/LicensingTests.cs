using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Xunit;

namespace Setup.Tests.Shared
{
    public class LicensingTests
    {
        private const string Key = "ABCDE-12345-FGHIJ-67890-KLMNO-PQRST";
        private readonly ActivationTranslation _translation = new ActivationTranslation();
        private readonly LicenseStatusHelper _statusHelper = new LicenseStatusHelper();

        [Fact]
        public void LicenseCheckerBuilder_RefusesEveryActivation()
        {
            var builder = new LicenseCheckerBuilder();
            var checker = builder.GetLicenseChecker(new ProxySettings());
            var offlineActivator = builder.GetOfflineActivator();

            var online = _statusHelper.DetermineLicenseStatus(checker.ActivateWithKey(Key), _translation);
            var silent = _statusHelper.DetermineLicenseStatus(checker.ActivateWithoutSaving(Key), _translation);
            var offline = _statusHelper.DetermineLicenseStatus(
                offlineActivator.ValidateOfflineActivationString(offlineActivator.BuildOfflineActivationString(Key)), _translation);

            Assert.False(online.LicenseIsValid);
            Assert.False(silent.LicenseIsValid);
            Assert.False(offline.LicenseIsValid);
            Assert.Equal("", checker.GetSavedLicenseKey().ValueOr(""));
        }

        [Fact]
        public void DetermineLicenseStatus_AnActivationIsValid()
        {
            var status = _statusHelper.DetermineLicenseStatus(Option.Some<Activation, LicenseError>(new Activation(Key)), _translation);

            Assert.True(status.LicenseIsValid);
            Assert.Equal(_translation.LicenseIsValid, status.StatusString);
        }

        [Theory]
        [InlineData(LicenseError.NoServerConnection, "The license server could not be reached. Please check your internet connection and proxy settings.")]
        [InlineData(LicenseError.InvalidActivation, "The license could not be activated.")]
        public void DetermineLicenseStatus_AnErrorIsInvalidWithItsText(LicenseError error, string text)
        {
            var status = _statusHelper.DetermineLicenseStatus(Option.None<Activation, LicenseError>(error), _translation);

            Assert.False(status.LicenseIsValid);
            Assert.Equal(text, status.StatusString);
        }
    }
}
