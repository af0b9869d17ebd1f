/*
 * Design-time terminal server service configuration view model with default translations, a picker
 * with a fixed result, the design-time status provider and null for two dependencies.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeServiceConfigViewModelTerminalServer : ServiceConfigViewModelTerminalServer
    {
        public DesignTimeServiceConfigViewModelTerminalServer() : base(new DefaultLanguageTranslationUpdater(), new DesignTimeDirectoryObjectPicker(), null , null, new DesignTimeSetupStatusProvider())
        {
        }
    }
}
