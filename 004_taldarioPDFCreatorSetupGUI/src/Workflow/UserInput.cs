/*
 * Mutable record of the user's setup choices, which workflow steps receive in IsStepRequired and
 * ExecuteStep. The defaults are language "en", strings empty rather than null, a fresh
 * ProxySettings, and all four feature selections on. UserInputHelper.ApplyRestrictions may later
 * switch those selections off.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class UserInput
    {
        public string LanguageIso2LetterCode { get; set; } = "en";

        public string LicenseKey { get; set; } = "";

        public bool OfflineActivationIsEnabled { get; set; }

        public bool UsesOfflineActivation { get; set; }

        public PdfArchitectSecondChance PdfArchitectSecondChanceSelection { get; set; }

        public bool DesktopShortcutIsSelected { get; set; } = true;

        public bool PdfArchitectIsSelected { get; set; } = true;

        public bool HotFolderIsSelected { get; set; } = true;

        public bool Images2PdfIsSelected { get; set; } = true;

        public string InstallDirectory { get; set; } = "";

        public bool UserOpenedAdvancedSettings { get; set; }

        public ProxySettings ProxySettings { get; set; } = new ProxySettings();

        public string ServiceUsername { get; set; } = "";

        public string ServicePassword { get; set; } = "";

        public bool DisableContextMenu { get; set; }

        public bool DisableStartMenu { get; set; }
        /// <summary>
        /// Starts at the enum's default value; ApplyRestrictions may reset it to SetupMode.Default.
        /// </summary>
        public SetupMode SetupMode { get; set; }
    }
}
