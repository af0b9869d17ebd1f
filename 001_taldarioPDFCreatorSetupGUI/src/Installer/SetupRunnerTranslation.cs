/*
 * Holds the default English status texts shown while setup runs; the update message is private and
 * is only exposed in formatted form.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Installer;

public class SetupRunnerTranslation : ITranslatable
{
    public string InstallingPrinter { get; private set; } = "Installing printer";
    /// <summary>
    /// The {0} placeholder receives the edition name through GetUpdatingExistingInstallation.
    /// </summary>
    private string UpdatingExistingInstallation { get; set; } = "Updating existing installation of PDFCreator {0}";
    public string InstallingApplication { get; private set; } = "Installing application";
    public string BackupSettingsAndPrinters { get; private set; } = "Creating a backup of all settings and printers";
    public string UninstallingApplication { get; private set; } = "Uninstalling application";

    public string GetUpdatingExistingInstallation(string editionName)
    {
        return string.Format(UpdatingExistingInstallation, editionName);
    }
}
