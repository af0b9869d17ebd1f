/*
 * Service account page for the server edition. It passes its dependencies unchanged to
 * ServiceConfigViewModelBase and adds no behaviour of its own. Only the translation type
 * ServiceConfigViewTranslationServer sets its texts.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Translations;
using WixSharp;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class ServiceConfigViewModelServer : ServiceConfigViewModelBase<ServiceConfigViewTranslationServer>
    {
        /// <summary>
        /// Forwards all five dependencies to the base in the same order.
        /// </summary>
        public ServiceConfigViewModelServer(ITranslationUpdater translationUpdater,
            IDirectoryObjectPicker directoryObjectPicker,
            IInteractionRequest interactionRequest,
            IServiceLogonCheckHelper serviceLogonCheckHelper,
            ISetupStatusProvider setupStatusProvider)
            : base(translationUpdater, directoryObjectPicker, interactionRequest,
                serviceLogonCheckHelper, setupStatusProvider)
        {
        }
    }
}
