/*
 * Contract for storing settings and restoring them.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ISettingsBackup
    {
        void StoreSettings();

        void RestoreSettings();
    }
}
