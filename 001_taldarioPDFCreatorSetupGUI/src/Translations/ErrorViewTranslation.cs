/*
 * Translatable texts for the setup's error view, including button labels whose translator notes
 * ask for a specific accelerator key marked with an underscore.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ErrorViewTranslation : ITranslatable
    {
        public string SomeThingWentWrong { get; private set; } = "We are sorry, something went wrong during the setup.";
        /// <summary>
        /// This is private, so callers reach it only through FormatErrorDuringSetup. That method
        /// fills {0} with the code: 42 gives "... (MSI error 42)".
        /// </summary>
        private string ErrorDuringSetup { get; set; } = "The setup ran into an unexpected error. Please check the log for details. (MSI error {0})";

        public string FailedToUninstallCurrentVersion { get; set; } = "Failed to uninstall the installed PDFCreator. Please try a manual uninstallation.";
        public string InstallingPrinterError { get; private set; } = "Error while installing printer";
        public string ContactUs { get; private set; } = "If you need help with troubleshooting, please contact us here:";

        [Context("ButtonText")]
        [TranslatorComment("Text for the button that opens the knowledge base. Please use _k as accelerator key.")]
        public string OpenKnowledgeBase { get; private set; } = "Open _Knowledge Base";

        [Context("ButtonText")]
        [TranslatorComment("Text for the button that opens the log file. Please use _l as accelerator key.")]
        public string ShowLog { get; private set; } = "Show Setup _Log";

        /// <summary>
        /// This is a plain string.Format call, so a translation with a malformed placeholder would
        /// throw here.
        /// </summary>
        public string FormatErrorDuringSetup(int msiErrorCode)
        {
            return string.Format(ErrorDuringSetup, msiErrorCode);
        }
    }
}
