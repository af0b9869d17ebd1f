/*
 * Subclasses the terminal-server service configuration view model without adding or overriding any
 * members, so an instance behaves exactly like its base and only forwards the dependencies it
 * receives.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeServiceConfigViewModelTerminalServer : ServiceConfigViewModelTerminalServer
    {
        /// <summary>
        /// Passes all five dependencies unchanged, in the same order, to the base constructor, and
        /// does no setup of its own.
        /// </summary>
        public DesignTimeServiceConfigViewModelTerminalServer(ITranslationUpdater translationUpdater, IDirectoryObjectPicker directoryObjectPicker, IInteractionRequest interactionRequest, IServiceLogonCheckHelper serviceLogonCheckHelper, ISetupStatusProvider setupStatusProvider) : base(translationUpdater, directoryObjectPicker, interactionRequest, serviceLogonCheckHelper, setupStatusProvider)
        {
        }
    }
}
