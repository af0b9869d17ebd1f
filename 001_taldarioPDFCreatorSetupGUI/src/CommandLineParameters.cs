/*
 * String constants for command-line parameter names: language, three kinds of license key, icon
 * suppression, proxy name and credentials, install directory, silent and very silent modes,
 * component selection, service account credentials, and switches that disable context menu and
 * start menu entries.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public static class CommandLineParameters
    {
        public const string Lang = "Lang";

        public const string PDFCreatorLicenseKey = "PDFCreatorLicenseKey";
        public const string PDFCreatorServerLicenseKey = "PDFCreatorServerLicenseKey";
        public const string LicenseKey = "LicenseKey";

        public const string NoIcons = "NoIcons";

        public const string ProxyName = "ProxyName";
        public const string ProxyUsername = "ProxyUsername";
        public const string ProxyPassword = "ProxyPassword";

        public const string Dir = "Dir";

        public const string Silent = "Silent";

        public const string VerySilent = "VerySilent";

        public const string Components = "Components";

        public const string ServiceUsername = "ServiceUsername";
        public const string ServicePassword = "ServicePassword";

        public const string DisableContextMenu = "DisableContextMenu";
        public const string DisableStartMenu = "DisableStartMenu";
    }
}
