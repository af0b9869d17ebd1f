/*
 * Holds the setup runner's translatable status texts with English defaults; the setters are
 * private, so callers can only read them. The update message is itself private and is reached only
 * through a formatting method.
 */
using Microsoft.Win32;
using NLog;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using WixSharp;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class SetupRunnerTranslation : Translatable.ITranslatable
    {
        public string InstallingPrinter { get; private set; } = "Installing printer";
        private string UpdatingExistingInstallation { get; set; } = "Updating existing installation of PDFCreator {0}";
        public string InstallingApplication { get; private set; } = "Installing application";
        public string BackupSettingsAndPrinters { get; private set; } = "Creating a backup of all settings and printers";
        public string UninstallingApplication { get; private set; } = "Uninstalling application";

        /// <summary>
        /// Fills the {0} placeholder with editionName, so the edition name is appended after the
        /// fixed update wording.
        /// </summary>
        public string GetUpdatingExistingInstallation(string editionName)
        {
            return string.Format(UpdatingExistingInstallation, editionName);
        }
    }
}
