/*
 * Starts the setup program. OnStartup reads the assembly's product name to get the edition's
 * properties and builds one SetupComposition from machine wrappers. It then picks a banner manager
 * factory and builds the error page and the main window's view model over the edition's ordered
 * wizard pages. Next it registers the views that interactions are shown in, runs the setup
 * workflow with the command-line arguments, and shuts the application down with the workflow's
 * exit reason as the exit code. The composition's single instances are handed to every page, so
 * the pages share status, translations and interactions.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows;
using taldario.Banners;
using taldario.Banners.Helper;
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.DefaultBanners;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemWrapper;
using SystemWrapper.IO;
using SystemWrapper.Microsoft.Win32;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// The program's start: sets up the edition this build is for (its product name), runs the setup and ends with
    /// the exit reason as the exit code.
    /// </summary>
    public partial class App
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The assembly must carry an AssemblyProductAttribute; its product text is the only
            // input that selects the edition, and so every later branch on the edition properties.
            var productName = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyProductAttribute>().Product;
            var editionProperties = EditionHelper.GetEditionProperties(productName);
            // The file location provider and the process starter are each created once and passed
            // both to the composition and to PdfArchitectTool, so both use the same package paths
            // and process launching.
            var runtimeFileLocationProvider = new RuntimeFileLocationProvider(new AssemblyHelper());
            var processStarter = new ProcessStarter();
            var setup = new SetupComposition(editionProperties, runtimeFileLocationProvider, processStarter,
                new RegistryWrap(), new PrinterHelper(new PathWrap(), new FileWrap()), new InstalledProgramsHelper(),
                new PdfArchitectTool(runtimeFileLocationProvider, processStarter), new WebRequestSender());

            var windowHandleProvider = new WindowHandleProvider();
            // Only the free edition gets online banners, with the two built-in banners as
            // fallback. Every other edition gets the default factory. The same factory instance is
            // later given to the pages and to the workflow's banner preloading.
            IBannerManagerFactory bannerManagerFactory = editionProperties is FreeEditionProperties
                ? new OnlineBannerManagerFactory(DefaultBanners(setup.UrlOpenCommand), new Dictionary<string, string>(),
                    setup.VersionHelper, windowHandleProvider)
                : new DefaultBannerManagerFactory();
            // The one error page is created here because it goes both into the page list and,
            // separately, to the main window's view model.
            var errorStep = new ErrorStep(new ErrorViewModel(setup.TranslationUpdater, setup.SetupStatusProvider,
                setup.SetupRunner, editionProperties, setup.UrlOpenCommand), new ErrorView());
            var mainWindowViewModel = new MainWindowViewModel(setup.TranslationUpdater, setup.VersionHelper,
                WorkflowSteps(setup, bannerManagerFactory, windowHandleProvider, errorStep), setup.InteractionRequest,
                setup.SetupStatusProvider, errorStep, editionProperties);
            // Registration happens before the workflow runs, so both the overlay and the modal
            // invoker have views by the time any launch condition or page raises an interaction.
            RegisterInteractionViews(setup);

            // A silent install waits on this thread for the install to end; without the dispatcher's context the
            // install's continuations do not queue behind that wait. The wizard's window runs its own dispatcher loop.
            SynchronizationContext.SetSynchronizationContext(null);
            // Run does not return until the workflow has ended, whether silently or through the
            // wizard; its result is the exit reason for the whole process.
            var exitReason = setup.CreateSetupWorkflow(new MainWindowLauncher(mainWindowViewModel, windowHandleProvider),
                bannerManagerFactory).Run(e.Args);

            // The ExitReason enum value becomes the process exit code unchanged.
            Shutdown((int)exitReason);
        }

        /// <summary>
        /// The banners the free edition shows when the banner service has none; their button opens the link.
        /// </summary>
        private static IList<DefaultBanner> DefaultBanners(IUrlOpenCommand urlOpenCommand)
        {
            // Each entry pairs a slot with a factory that builds the banner control; setting its
            // DataContext to the open command lets the banner's button bind to it.
            return new List<DefaultBanner>
            {
                new DefaultBanner(new BannerDefinition(BannerSlots.ProgressSlot, "https://go.vendor.example/pdfcreator/setup/professional"),
                    definition => new ProfessionalProgressViewBanner(definition) { DataContext = urlOpenCommand }),
                new DefaultBanner(new BannerDefinition(BannerSlots.FinalSlot, "https://go.vendor.example/pdfcreator/setup/online"),
                    definition => new PdfCreatorOnlineAwarenessBanner(definition) { DataContext = urlOpenCommand })
            };
        }

        /// <summary>
        /// The wizard's pages in order, the edition picking the variants; each step decides itself whether it is
        /// needed. The error page comes before the final page: one of them runs, and the error page stays open.
        /// </summary>
        private static IList<IWorkflowStep> WorkflowSteps(SetupComposition setup,
            IBannerManagerFactory bannerManagerFactory, IWindowHandleProvider windowHandleProvider, ErrorStep errorStep)
        {
            var edition = setup.EditionProperties;
            var isFree = edition is FreeEditionProperties;
            var isServer = edition is ServerEditionProperties;
            var translationUpdater = setup.TranslationUpdater;
            // The update manager and the license command are built once and given to whichever
            // start page this edition uses.
            var updateManager = new UpdateManager(edition, setup.VersionHelper, setup.InteractionRequest,
                setup.ProcessStarter, new EnvironmentWrap(), new Downloader());
            var showLicenseCommand = new ShowLicenseCommand(setup.InteractionRequest, setup.RuntimeFileLocationProvider);
            // One picker is shared by the terminal server and the server service configuration
            // pages.
            var directoryObjectPicker = new DirectoryObjectPicker();

            // The running-apps check is the first page for every edition.
            var steps = new List<IWorkflowStep>
            {
                new CheckForRunningAppsStep(new CheckForRunningAppsViewModel(translationUpdater, setup.MutexHelper,
                    setup.PDFCreatorStandbyHelper), new CheckRunningAppsView())
            };

            // Server editions get the server start page; all others get the creator start page.
            // Both use the same StartView.
            if (isServer)
                steps.Add(new StartStepServer(new StartViewModelServer(edition, translationUpdater, setup.TranslationHelper,
                    setup.LicenseCheckerBuilder, setup.InteractionRequest, setup.InteractionInvoker, setup.PdfArchitectTool,
                    setup.LicenseStatusHelper, setup.UrlOpenCommand, updateManager, new EnvironmentWrap(),
                    setup.SetupStatusProvider, setup.InstallDirectoryHelper, bannerManagerFactory, showLicenseCommand), new StartView()));
            else
                steps.Add(new StartStep(new StartViewModelCreator(edition, translationUpdater, setup.TranslationHelper,
                    setup.LicenseCheckerBuilder, setup.InteractionRequest, setup.InteractionInvoker, setup.PdfArchitectTool,
                    setup.LicenseStatusHelper, setup.UrlOpenCommand, updateManager, new EnvironmentWrap(),
                    setup.SetupStatusProvider, setup.InstallDirectoryHelper, bannerManagerFactory, showLicenseCommand), new StartView()));

            // Offline activation is offered to every edition except the free one.
            if (!isFree)
                steps.Add(new OfflineActivationStep(new OfflineActivationViewModel(translationUpdater,
                    setup.LicenseCheckerBuilder, setup.LicenseStatusHelper, setup.InteractionRequest, setup.UrlOpenCommand,
                    new LicenseKeySyntaxChecker()), new OfflineActivationView()));

            if (edition is TerminalServerEditionProperties)
                steps.Add(new ServiceConfigStepTerminalServer(new ServiceConfigViewModelTerminalServer(translationUpdater,
                    directoryObjectPicker, setup.InteractionRequest, setup.ServiceLogonCheckHelper, setup.SetupStatusProvider),
                    new ServiceConfigView()));

            if (isServer)
                steps.Add(new ServiceConfigStepServer(new ServiceConfigViewModelServer(translationUpdater,
                    directoryObjectPicker, setup.InteractionRequest, setup.ServiceLogonCheckHelper, setup.SetupStatusProvider),
                    new ServiceConfigView()));

            // Free gets the second-chance PDF Architect offer, other non-server editions get the
            // business offer, and server editions get no PDF Architect page.
            if (isFree)
                steps.Add(new ArchitectSecondChanceStep(new ArchitectSecondChanceViewModel(translationUpdater,
                    setup.PdfArchitectTool), new ArchitectSecondChanceView()));
            else if (!isServer)
                steps.Add(new ArchitectBusinessStep(new ArchitectBusinessViewModel(translationUpdater, setup.PdfArchitectTool),
                    new ArchitectBusinessView()));

            // Only the free progress page takes the banner factory and window handle provider, to
            // show its ad offer during the install.
            if (isFree)
                steps.Add(new ProgressAdOfferStep(new ProgressAdOfferViewModel(bannerManagerFactory, translationUpdater,
                    setup.SetupRunner, setup.SetupStatusProvider, setup.ProcessStarter, windowHandleProvider), new ProgressView()));
            else
                steps.Add(new ProgressStep(new ProgressViewModel(translationUpdater, setup.SetupRunner, setup.SetupStatusProvider),
                    new ProgressView()));

            steps.Add(errorStep);

            if (isFree)
                steps.Add(new FreeFinalStep(new FreeFinalViewModel(translationUpdater, setup.UrlOpenCommand, setup.VersionHelper,
                    edition, bannerManagerFactory, setup.SetupStatusProvider, setup.ProcessStarter), new FinalView()));
            else
                steps.Add(new FinalStep(new FinalViewModel(translationUpdater, setup.UrlOpenCommand, setup.VersionHelper,
                    edition, setup.SetupStatusProvider, setup.ProcessStarter), new FinalView()));

            // Example: with isFree true, isServer false and no terminal server properties, the
            // list is running apps, start, architect second chance, progress with ad offer, error
            // and free final, six pages.
            return steps;
        }

        /// <summary>
        /// The main window shows the interactions in its overlay, the invoker (used before the window exists) in a
        /// small modal window; both with the same views.
        /// </summary>
        private static void RegisterInteractionViews(SetupComposition setup)
        {
            var translationUpdater = setup.TranslationUpdater;
            // The four interaction view models are created once and reused by both the overlay and
            // the modal window.
            var interactionViews = new InteractionViewFactory(new MessageViewModel(translationUpdater),
                new ProxySettingsViewModel(translationUpdater), new MarkdownViewModel(translationUpdater),
                new UpdateDownloadViewModel(translationUpdater, new FileWrap(), new Downloader(), new PathWrap(), new HashHelper()));
            // This is a static property, so every main window created afterwards uses these views.
            Views.MainWindow.InteractionViews = interactionViews;
            // From now on the invoker hands each interaction to ShowModal, which covers the time
            // before the main window exists.
            setup.InteractionInvoker.SetHandler(interactionViews.ShowModal);
        }
    }
}
