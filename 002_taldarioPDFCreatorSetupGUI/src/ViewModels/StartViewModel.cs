/*
 * Declares the two start view models for the setup workflow. Both derive from StartViewModelBase,
 * implement IStartViewModel and add no behaviour of their own. They differ only in the translation
 * type they pass as the generic argument, which decides which set of texts the start page shows.
 * Each constructor forwards its fifteen dependencies unchanged to the base, in the order the base
 * expects.
 */
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using SystemInterface;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The start view model that uses the StartViewTranslationCreator texts.
    /// </summary>
    public class StartViewModelCreator : StartViewModelBase<StartViewTranslationCreator>, IStartViewModel
    {
        /// <summary>
        /// Only ShowLicenseCommand is taken as a concrete class; all the other dependencies are
        /// interfaces. Adding a dependency means changing this list, the base call and the matching
        /// constructor in StartViewModelServer.
        /// </summary>
        public StartViewModelCreator(IEditionProperties editionProperties, ITranslationUpdater translationUpdater, ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder, IInteractionRequest interactionRequest,
            IInteractionInvoker interactionInvoker, IPdfArchitectTool architectTool,
            ILicenseStatusHelper licenseStatusHelper, IUrlOpenCommand urlOpenCommand,
            IUpdateManager updateManager, IEnvironment environment, ISetupStatusProvider setupStatusProvider,
            IInstallDirectoryHelper installDirectoryHelper, IBannerManagerFactory bannerManagerFactory,
            ShowLicenseCommand showLicenseCommand)
            : base(editionProperties, translationUpdater, translationHelper, licenseCheckerBuilder,
                interactionRequest, interactionInvoker, architectTool, licenseStatusHelper, urlOpenCommand,
                updateManager, environment, setupStatusProvider, installDirectoryHelper, bannerManagerFactory,
                showLicenseCommand)
        {
        }
    }

    /// <summary>
    /// The same as StartViewModelCreator except that it uses the StartViewTranslationServer texts.
    /// </summary>
    public class StartViewModelServer : StartViewModelBase<StartViewTranslationServer>, IStartViewModel
    {
        /// <summary>
        /// Keep this parameter list in step with the one in StartViewModelCreator, since both feed
        /// the same base constructor.
        /// </summary>
        public StartViewModelServer(IEditionProperties editionProperties, ITranslationUpdater translationUpdater, ITranslationHelper translationHelper,
            ILicenseCheckerBuilder licenseCheckerBuilder, IInteractionRequest interactionRequest,
            IInteractionInvoker interactionInvoker, IPdfArchitectTool architectTool,
            ILicenseStatusHelper licenseStatusHelper, IUrlOpenCommand urlOpenCommand,
            IUpdateManager updateManager, IEnvironment environment, ISetupStatusProvider setupStatusProvider,
            IInstallDirectoryHelper installDirectoryHelper, IBannerManagerFactory bannerManagerFactory,
            ShowLicenseCommand showLicenseCommand)
            : base(editionProperties, translationUpdater, translationHelper, licenseCheckerBuilder,
                interactionRequest, interactionInvoker, architectTool, licenseStatusHelper, urlOpenCommand,
                updateManager, environment, setupStatusProvider, installDirectoryHelper, bannerManagerFactory,
                showLicenseCommand)
        {
        }
    }
}
