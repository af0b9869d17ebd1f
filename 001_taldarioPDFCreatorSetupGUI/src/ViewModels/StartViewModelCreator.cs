/*
 * Start page for the Creator variant. All behaviour comes from StartViewModelBase, and this class
 * only fixes the translation type to StartViewTranslationCreator and declares IStartViewModel.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using taldario.Obsidian;
using SystemInterface;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class StartViewModelCreator : StartViewModelBase<StartViewTranslationCreator>, IStartViewModel
    {
        /// <summary>
        /// Forwards all fifteen dependencies to StartViewModelBase in the same order. A change to
        /// the base constructor's list needs the same change here and in StartViewModelServer,
        /// which passes the identical list.
        /// </summary>
        public StartViewModelCreator(IEditionProperties editionProperties,
            ITranslationUpdater translationUpdater,
            ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder,
            IInteractionRequest interactionRequest,
            IInteractionInvoker interactionInvoker,
            IPdfArchitectTool architectTool,
            ILicenseStatusHelper licenseStatusHelper,
            IUrlOpenCommand urlOpenCommand,
            IUpdateManager updateManager,
            IEnvironment environment,
            ISetupStatusProvider setupStatusProvider,
            IInstallDirectoryHelper installDirectoryHelper,
            IBannerManagerFactory bannerManagerFactory,
            ShowLicenseCommand showLicenseCommand) :
            base(editionProperties, translationUpdater, translationHelper, licenseCheckerBuilder,
                interactionRequest, interactionInvoker, architectTool, licenseStatusHelper, urlOpenCommand,
                updateManager, environment, setupStatusProvider, installDirectoryHelper, bannerManagerFactory, showLicenseCommand)
        {
        }
    }
}
