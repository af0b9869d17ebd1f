/*
 * Texts for the offline activation view, added on top of the activation texts it inherits from
 * ActivationTranslation. The view presents the offline activation string for the user to take
 * elsewhere and accepts the returned activation code.
 */
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class OfflineActivationViewTranslation : ActivationTranslation, ITranslatable
    {
        public string OfflineActivation { get; private set; } = "Offline Activation";
        public string LicenseKeyLabel { get; private set; } = "License Key:";
        public string OfflineActivationStringLabel { get; private set; } = "Offline Activation String:";
        public string ActivationCodeLabel { get; private set; } = "Activation Code:";
        public string LicenseServerAnswerIsEmpty { get; private set; } = "Please enter the activation code.";
        public string OfflineActivationStringInstructions { get; private set; } = "Please copy the offline activation string and generate your activation code on our website:";
        public string LicenseServerAnswerInstructions { get; private set; } = "After you have received the activation code, you can enter it here and continue with the installation.";

        /// <summary>
        /// As the translator note says, translations keep the underscore, which marks the button's
        /// access key.
        /// </summary>
        [Context("ButtonText")]
        [TranslatorComment("Text for the button that continues the installation. Please use _c as accelerator key.")]
        public string Continue { get; private set; } = "_Continue";
    }
}
