/*
 * Design-time proxy settings view model whose only dependency is the default translation updater.
 */
using taldario.PDFCreator.Setup.GUI.Interactions;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeProxySettingsViewModel : ProxySettingsViewModel
    {
        public DesignTimeProxySettingsViewModel() : base(new DefaultLanguageTranslationUpdater())
        {
        }
    }
}
