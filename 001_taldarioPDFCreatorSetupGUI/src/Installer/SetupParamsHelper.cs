/*
 * Turns the user's setup choices into one string of MSI public properties for the installer
 * command line. Each entry is written as KEY="value" with embedded quotes doubled, and entries are
 * joined by single spaces. ADDLOCAL, NOINSTALLCHECK and Reboot are always present; the other
 * properties appear only when the matching input is filled in or selected.
 */
using System.Collections.Generic;
using System.Linq;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer;

public class SetupParamsHelper : ISetupParamsHelper
{
    public string GetSetupArgs(UserInput userInput)
    {
        var setupParams = new Dictionary<string, string>();
        setupParams["ADDLOCAL"] = BuildSetupComponentsString(userInput);

        //Skip checking if the MSI installation is brocken
        setupParams["NOINSTALLCHECK"] = "1";
        //Suppress reboot and do not ask for rebooting
        setupParams["Reboot"] = "ReallySuppress";

        if (!string.IsNullOrEmpty(userInput.InstallDirectory))
            setupParams["INSTALLDIR"] = userInput.InstallDirectory;

        if (!string.IsNullOrEmpty(userInput.ServiceUsername))
            setupParams["SERVICEUSERNAME"] = userInput.ServiceUsername;
        // The service password is passed only together with a non-empty user name; a password
        // given alone is dropped.
        if (!string.IsNullOrEmpty(userInput.ServiceUsername) && !string.IsNullOrEmpty(userInput.ServicePassword))
            setupParams["SERVICEPASSWORD"] = userInput.ServicePassword;

        // ProxySettings is dereferenced directly, so it must not be null; credentials are
        // considered only when an address is set.
        if (!string.IsNullOrEmpty(userInput.ProxySettings.ProxyAddress))
        {
            setupParams["PROXYNAME"] = userInput.ProxySettings.ProxyAddress;
            if (!string.IsNullOrEmpty(userInput.ProxySettings.ProxyUsername))
            {
                setupParams["PROXYUSERNAME"] = userInput.ProxySettings.ProxyUsername;
                // The password is written whenever a proxy user name exists, even if it is empty
                // or null; a null value ends up as PROXYPASSWORD="".
                setupParams["PROXYPASSWORD"] = userInput.ProxySettings.ProxyPassword;
            }
        }

        if (userInput.UsesOfflineActivation)
            setupParams["DISABLE_LICENSING_SERVICE"] = "1";

        if (userInput.DisableContextMenu)
            setupParams["NOCONTEXTMENU"] = "1";

        if (userInput.DisableStartMenu)
            setupParams["NOSTARTMENU"] = "1";

        // Example: the value a "b" is written as KEY="a ""b""", keeping the quotes inside the
        // value.
        var setupArgs = setupParams.Select(p => p.Key + "=\"" + p.Value?.Replace("\"", "\"\"") + "\"");
        return string.Join(" ", setupArgs);
    }

    private static string BuildSetupComponentsString(UserInput userInput)
    {
        // MAINPROGRAM is always first. Example: hot folder plus desktop shortcut selected gives
        // MAINPROGRAM,HOTFOLDER,DESKTOP_SHORTCUT,HOTFOLDER_DESKTOP_SHORTCUT.
        var result = "MAINPROGRAM";

        result += userInput.HotFolderIsSelected ? ",HOTFOLDER" : "";
        result += userInput.Images2PdfIsSelected ? ",IMAGES2PDF" : "";
        result += userInput.DesktopShortcutIsSelected ? ",DESKTOP_SHORTCUT" : "";
        result += userInput.HotFolderIsSelected && userInput.DesktopShortcutIsSelected
            ? ",HOTFOLDER_DESKTOP_SHORTCUT"
            : "";
        result += userInput.Images2PdfIsSelected && userInput.DesktopShortcutIsSelected
            ? ",IMAGES2PDF_DESKTOP_SHORTCUT"
            : "";

        return result;
    }
}
