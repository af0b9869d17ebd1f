/*
 * Mutable record of the choices for one setup run, passed to the workflow steps, the restriction
 * logic and the silent installer. Feature selections default to true, the language to "en" and
 * text fields to empty. A fresh instance therefore selects every feature until restrictions or the
 * user clear options.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class UserInput
    {
        public string LanguageIso2LetterCode { get; set; } = "en";
        public string LicenseKey { get; set; } = "";
        public bool DesktopShortcutIsSelected { get; set; } = true;
        public bool PdfArchitectIsSelected { get; set; } = true;
        public bool HotFolderIsSelected { get; set; } = true;
        public bool Images2PdfIsSelected { get; set; } = true;
        public bool OfflineActivationIsEnabled { get; set; }
        public bool UsesOfflineActivation { get; set; }
        public PdfArchitectSecondChance PdfArchitectSecondChanceSelection { get; set; }

        public bool UserOpenedAdvancedSettings { get; set; }
        public bool DisableContextMenu { get; set; }
        public bool DisableStartMenu { get; set; }
        public string InstallDirectory { get; set; } = "";
        public SetupMode SetupMode { get; set; }
        /// <summary>
        /// Starts as a new instance, so the license check can read it without testing for null.
        /// </summary>
        public ProxySettings ProxySettings { get; set; } = new ProxySettings();
        public string ServiceUsername { get; set; } = "";
        public string ServicePassword { get; set; } = "";
    }
}
