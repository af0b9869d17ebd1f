/*
 * Has one call that stores settings and another that restores them.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ISettingsBackup
    {
        void StoreSettings();

        void RestoreSettings();
    }
}
