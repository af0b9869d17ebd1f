/*
 * Turns the user's setup choices into one line of installer properties, each written as
 * NAME="value". Component selections become a comma-separated feature list. Optional text inputs
 * are added only when non-empty, and boolean options add a property set to 1.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using System.Collections.Generic;
using System.Linq;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupParamsHelper : ISetupParamsHelper
    {
        public string GetSetupArgs(UserInput userInput)
        {
            var setupArgs = new Dictionary<string, string>();
            setupArgs["ADDLOCAL"] = BuildSetupComponentsString(userInput);
            setupArgs["NOINSTALLCHECK"] = "1";
            setupArgs["Reboot"] = "ReallySuppress";

            if (!string.IsNullOrEmpty(userInput.InstallDirectory))
                setupArgs["INSTALLDIR"] = userInput.InstallDirectory;

            if (!string.IsNullOrEmpty(userInput.ServiceUsername))
                setupArgs["SERVICEUSERNAME"] = userInput.ServiceUsername;
            // A service password is passed only together with a non-empty service user name.
            if (!string.IsNullOrEmpty(userInput.ServiceUsername) && !string.IsNullOrEmpty(userInput.ServicePassword))
                setupArgs["SERVICEPASSWORD"] = userInput.ServicePassword;

            // ProxySettings is dereferenced without a check, so userInput must carry a non-null
            // ProxySettings.
            if (!string.IsNullOrEmpty(userInput.ProxySettings.ProxyAddress))
            {
                setupArgs["PROXYNAME"] = userInput.ProxySettings.ProxyAddress;
                // Proxy credentials are written only when both a proxy address and a user name are
                // set; a null password then becomes an empty quoted value.
                if (!string.IsNullOrEmpty(userInput.ProxySettings.ProxyUsername))
                {
                    setupArgs["PROXYUSERNAME"] = userInput.ProxySettings.ProxyUsername;
                    setupArgs["PROXYPASSWORD"] = userInput.ProxySettings.ProxyPassword;
                }
            }

            if (userInput.UsesOfflineActivation)
                setupArgs["DISABLE_LICENSING_SERVICE"] = "1";

            if (userInput.DisableContextMenu)
                setupArgs["NOCONTEXTMENU"] = "1";

            if (userInput.DisableStartMenu)
                setupArgs["NOSTARTMENU"] = "1";

            // Embedded quotes are doubled inside the quoted value, so an install directory C:\A
            // "B" is written as INSTALLDIR="C:\A ""B""".
            var argsList = setupArgs.Select(p => p.Key + "=\"" + (p.Value ?? "").Replace("\"", "\"\"") + "\"");
            return string.Join(" ", argsList);
        }

        /// <summary>
        /// MAINPROGRAM always comes first, and the combined shortcut features need both flags. For
        /// example, hot folder plus desktop shortcut yields
        /// MAINPROGRAM,HOTFOLDER,DESKTOP_SHORTCUT,HOTFOLDER_DESKTOP_SHORTCUT.
        /// </summary>
        private static string BuildSetupComponentsString(UserInput userInput)
        {
            return "MAINPROGRAM" +
                   (userInput.HotFolderIsSelected ? ",HOTFOLDER" : "") +
                   (userInput.Images2PdfIsSelected ? ",IMAGES2PDF" : "") +
                   (userInput.DesktopShortcutIsSelected ? ",DESKTOP_SHORTCUT" : "") +
                   (userInput.HotFolderIsSelected && userInput.DesktopShortcutIsSelected ? ",HOTFOLDER_DESKTOP_SHORTCUT" : "") +
                   (userInput.Images2PdfIsSelected && userInput.DesktopShortcutIsSelected ? ",IMAGES2PDF_DESKTOP_SHORTCUT" : "");
        }
    }
}
