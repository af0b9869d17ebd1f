/*
 * Holds the English default texts for licence entry and activation. The protected setters leave
 * the values changeable only from inside the class hierarchy, while other code just reads them.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    /// <summary>
    /// The licence and activation texts shared by the start page, the offline activation page and the silent install.
    /// </summary>
    public class ActivationTranslation : ITranslatable
    {
        public string PleaseEnterLicenseKey { get; protected set; } = "Please enter your license key.";
        public string InvalidLicenseKeySyntax { get; protected set; } = "The license key is not valid. Please check it for typing errors.";
        public string CheckingLicenseKey { get; protected set; } = "Checking license key...";
        public string RetrySavingActivation { get; protected set; } = "The activation could not be saved. Please try again.";
        /// <summary>
        /// LicenseStatusHelper shows this text when an activation is present.
        /// </summary>
        public string LicenseIsValid { get; protected set; } = "The license is valid.";
        /// <summary>
        /// LicenseStatusHelper shows this text only for the NoServerConnection error.
        /// </summary>
        public string NoServerConnection { get; protected set; } = "The license server could not be reached. Please check your internet connection and proxy settings.";
        /// <summary>
        /// LicenseStatusHelper shows this text for every licence error other than
        /// NoServerConnection.
        /// </summary>
        public string InvalidActivation { get; protected set; } = "The license could not be activated.";
    }
}
