/*
 * Texts for the setup's start view, shared by two editions. The abstract base extends
 * ActivationTranslation and holds common labels, links and error messages with defaults. It leaves
 * six texts abstract: install info, update info, the first description line, the install directory
 * title, the language tooltip and the welcome title. StartViewTranslationCreator and
 * StartViewTranslationServer each supply that wording for their edition, while every other text
 * comes from the base unchanged.
 */
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public abstract class StartViewTranslation : ActivationTranslation
    {
        public string AdvancedSettings { get; protected set; } = "Advanced Settings";
        public string InstallDirectory { get; protected set; } = "Install Directory:";
        public string InstallPdfArchitect { get; protected set; } = "Install PDF Architect";
        public string InstallHotFolder { get; protected set; } = "Install HotFolder";
        public string InstallImages2PDF { get; protected set; } = "Install Images2PDF";
        public string CreateDesktopIcon { get; protected set; } = "Create a desktop shortcut";
        public string ConfigureProxy { get; protected set; } = "Configure Proxy";
        public string Language { get; protected set; } = "Language";
        /// <summary>
        /// InstallInfo and UpdateInfo are the edition-specific alternatives for a fresh install and
        /// for an update.
        /// </summary>
        public abstract string InstallInfo { get; protected set; }
        public abstract string UpdateInfo { get; protected set; }
        public string InstallPdfCreatorInfo { get; protected set; } = "This will install PDFCreator on your computer. Do you want to continue?";
        public string OfflineLicenseCheck { get; protected set; } = "Offline license check";
        public string Shop { get; protected set; } = "Shop";
        public string YouDonTHaveALicenseKey { get; protected set; } = "You don't have a license key?";
        public abstract string PDFCreatorDescription1 { get; protected set; }
        public string PDFCreatorDescription2 { get; protected set; } = "Use it like a printer in Word, Excel, or any other Windows application.";
        public string PDFCreatorByTaldario { get; protected set; } = "PDFCreator is a product from taldario GmbH.";
        public string NoAccessToPath { get; protected set; } = "The setup cannot write into the selected install directory. Please select another install directory.";
        public string LicenseActivationFailed { get; protected set; } = "The license check failed. Please check your license key.";
        /// <summary>
        /// This contains a {0} placeholder for the language name, and this class has no formatting
        /// helper for it, so whoever displays it fills the placeholder.
        /// </summary>
        public string LanguageNotInSetup { get; protected set; } = "{0} is only available in the application, not in the setup.";
        public string LicenseAgreement { get; protected set; } = "License Agreement";
        public string PrivacyPolicy { get; protected set; } = "Privacy Policy";

        /// <summary>
        /// The underscore marks the access key; the translator note asks translations to keep it on
        /// i.
        /// </summary>
        [Context("ButtonText")]
        [TranslatorComment("Text for the button that starts the installation. Please use _i as accelerator key.")]
        public string Install { get; protected set; } = "_Install";
        /// <summary>
        /// Unlike Install, this label has no underscore, so it carries no access key.
        /// </summary>
        public string Update { get; protected set; } = "Update";
        /// <summary>
        /// These three are edition-specific, alongside the three abstract texts above.
        /// </summary>
        public abstract string SelectSetupInstallDirectory { get; protected set; }
        public abstract string LanguageNotInSetupToolTip { get; protected set; }
        public abstract string WelcomeTo { get; protected set; }
    }

    /// <summary>
    /// Wording for the desktop edition; every abstract text of the base is overridden here.
    /// </summary>
    public class StartViewTranslationCreator : StartViewTranslation
    {
        public override string InstallInfo { get; protected set; } = "This will install PDFCreator on your computer.";
        /// <summary>
        /// This tells the user that the currently installed version will be removed by the update.
        /// </summary>
        public override string UpdateInfo { get; protected set; } = "This will update PDFCreator. The currently installed version will be removed.";
        public override string PDFCreatorDescription1 { get; protected set; } = "PDFCreator easily creates PDFs from any Windows program.";
        public override string SelectSetupInstallDirectory { get; protected set; } = "PDFCreator Install Directory";
        public override string LanguageNotInSetupToolTip { get; protected set; } = "PDFCreator is translated by volunteers of our translator community. If you would like to help translating to your mother tongue, please visit https://translate.vendor.example";
        public override string WelcomeTo { get; protected set; } = "Welcome to the PDFCreator setup";
    }

    /// <summary>
    /// Wording for the server edition, which the description presents as a Windows service.
    /// </summary>
    public class StartViewTranslationServer : StartViewTranslation
    {
        public override string InstallInfo { get; protected set; } = "This will install PDFCreator Server on your computer.";
        public override string UpdateInfo { get; protected set; } = "This will update PDFCreator Server. The currently installed version will be removed.";
        public override string PDFCreatorDescription1 { get; protected set; } = "PDFCreator Server runs as Windows Service and is a centralized high performance solution for creating PDFs from any Windows program.";
        public override string SelectSetupInstallDirectory { get; protected set; } = "PDFCreator Server Install Directory";
        public override string LanguageNotInSetupToolTip { get; protected set; } = "PDFCreator Server is translated by volunteers of our translator community. If you would like to help translating to your mother tongue, please visit https://translate.vendor.example";
        public override string WelcomeTo { get; protected set; } = "Welcome to the PDFCreator Server setup";
    }
}
