/*
 * Settings backup that stores and restores nothing and reports that no settings exist in the
 * registry.
 */
using taldario.PDFCreator.Setup.GUI.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeSettingsBackup : ISettingsBackup
    {
        public void StoreSettings()
        {
        }

        public bool SettingsExistInRegistry()
        {
            return false;
        }

        public void RestoreSettings()
        {
        }
    }
}
