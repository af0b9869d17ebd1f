/*
 * Builds one edition's shared setup services and exposes them as properties for the start code and
 * the workflow. Property initializers run before the constructor body, so TranslationFactory and
 * MutexHelper already exist when the constructor uses them. The constructor then builds the rest
 * in dependency order: translations, license checking, install directory, printer installer,
 * SetupRunner over a new WixSharpSetup, version and user input helpers, and logging.
 * CreateSetupWorkflow builds the launch conditions, the install check runner and the silent
 * installer from these instances and returns the SetupWorkflow that runs them. Each call to it
 * creates new conditions, checkers and installer.
 */
using System.Collections.Generic;
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using SystemInterface.Microsoft.Win32;
using SystemWrapper.IO;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Creates the setup's classes for one edition, all but the windows: the start (App) adds the wizard and
    /// hands in the machine's registry, printers, installed programs, PDF Architect and network.
    /// </summary>
    public class SetupComposition
    {
        /// <summary>
        /// Kept only for CreateSetupWorkflow, which hands them to the launch conditions and the
        /// install check runner.
        /// </summary>
        private readonly IRegistry _registry;
        private readonly IInstalledProgramsHelper _installedProgramsHelper;
        private readonly IWebRequestSender _webRequestSender;

        public SetupComposition(IEditionProperties editionProperties,
            IRuntimeFileLocationProvider runtimeFileLocationProvider, IProcessStarter processStarter,
            IRegistry registry, IPrinterHelper printerHelper, IInstalledProgramsHelper installedProgramsHelper,
            IPdfArchitectTool pdfArchitectTool, IWebRequestSender webRequestSender)
        {
            _registry = registry;
            _installedProgramsHelper = installedProgramsHelper;
            _webRequestSender = webRequestSender;
            EditionProperties = editionProperties;
            RuntimeFileLocationProvider = runtimeFileLocationProvider;
            ProcessStarter = processStarter;
            PdfArchitectTool = pdfArchitectTool;

            // TranslationFactory is already set by its property initializer; the updater and the
            // helper both rest on it.
            TranslationUpdater = new TranslationUpdater(TranslationFactory);
            TranslationHelper = new TranslationHelper(TranslationUpdater);
            UrlOpenCommand = new UrlOpenCommand(processStarter);
            // The free edition gets the empty builder; every other edition gets a real license
            // checker builder.
            LicenseCheckerBuilder = editionProperties is FreeEditionProperties
                ? new EmptyLicenseCheckerBuilder()
                : new LicenseCheckerBuilder();
            PDFCreatorStandbyHelper = new PDFCreatorStandbyHelper(MutexHelper);
            // One directory wrapper is shared by the install directory helper and the logging
            // helper.
            var directory = new DirectoryWrap();
            InstallDirectoryHelper = new InstallDirectoryHelper(directory, editionProperties);

            var file = new FileWrap();
            // The printer installer is held only by SetupRunner, which calls it after the MSI run.
            var printerInstaller = new PrinterInstaller(runtimeFileLocationProvider, editionProperties, processStarter,
                printerHelper, file, new PathWrap());
            SetupRunner = new SetupRunner(new WixSharpSetup(runtimeFileLocationProvider), new SetupParamsHelper(),
                printerInstaller, printerHelper, pdfArchitectTool, editionProperties, TranslationFactory);
            // The version helper is built from SetupRunner, so SetupRunner must exist before it.
            VersionHelper = new PDFCreatorVersionHelper(SetupRunner);
            UserInputHelper = new UserInputHelper(editionProperties, pdfArchitectTool,
                new DefaultInstallPathProvider(editionProperties), new Kernel32(), registry);
            // Logging gets the install directory helper to test write access before copying logs
            // into the install folder.
            LoggingHelper = new LoggingHelper(InstallDirectoryHelper, directory, file);
        }

        public IEditionProperties EditionProperties { get; }
        public IRuntimeFileLocationProvider RuntimeFileLocationProvider { get; }
        public IProcessStarter ProcessStarter { get; }
        public IPdfArchitectTool PdfArchitectTool { get; }
        public ITranslationFactory TranslationFactory { get; } = new TranslationFactory();
        public TranslationUpdater TranslationUpdater { get; }
        public ITranslationHelper TranslationHelper { get; }
        /// <summary>
        /// A single status provider is shared by the launch conditions, the pages and the runners.
        /// </summary>
        public ISetupStatusProvider SetupStatusProvider { get; } = new SetupStatusProvider();
        public IUrlOpenCommand UrlOpenCommand { get; }

        /// <summary>
        /// Shared by the main window, which shows what is raised here, and the view models.
        /// </summary>
        public InteractionRequest InteractionRequest { get; } = new InteractionRequest();

        /// <summary>
        /// Shows interactions before the main window exists (launch conditions, start page dialogs).
        /// </summary>
        public InteractionInvoker InteractionInvoker { get; } = new InteractionInvoker();

        public ILicenseCheckerBuilder LicenseCheckerBuilder { get; }
        public ILicenseStatusHelper LicenseStatusHelper { get; } = new LicenseStatusHelper();
        public IMutexHelper MutexHelper { get; } = new MutexHelper();
        public IPDFCreatorStandbyHelper PDFCreatorStandbyHelper { get; }
        public IInstallDirectoryHelper InstallDirectoryHelper { get; }
        public IServiceLogonCheckHelper ServiceLogonCheckHelper { get; } = new ServiceLogonCheckHelper();
        public ISetupRunner SetupRunner { get; }
        public IPDFCreatorVersionHelper VersionHelper { get; }
        public IUserInputHelper UserInputHelper { get; }
        public ILoggingHelper LoggingHelper { get; }

        /// <summary>
        /// The launcher runs the wizard; the edition's banner manager factory preloads the banners it shows.
        /// </summary>
        public SetupWorkflow CreateSetupWorkflow(IMainWindowLauncher mainWindowLauncher,
            IBannerManagerFactory bannerManagerFactory)
        {
            // Example: an edition with neither terminal server nor server properties gets five
            // conditions. The terminal server check is inserted at index 1, right after the
            // edition update check; the other editions keep the four listed.
            var launchConditions = new List<ILaunchCondition>
            {
                new CheckEditionUpdateOrExitLaunchCondition(TranslationFactory, VersionHelper, SetupStatusProvider,
                    new InnoSetupHelper(_registry), InteractionInvoker, new MsiHelper(new AppSearchWrapper()),
                    EditionProperties),
                new InCompatibleProgramIsInstalledLaunchCondition(TranslationFactory, SetupStatusProvider,
                    InteractionInvoker, _installedProgramsHelper, EditionProperties),
                new ShutdownPDFCreatorStandbyLaunchCondition(PDFCreatorStandbyHelper),
                new PreLoadBannersLaunchCondition(bannerManagerFactory, UserInputHelper)
            };
            // The terminal server editions are the ones meant for terminal servers.
            if (!(EditionProperties is TerminalServerEditionProperties || EditionProperties is ServerEditionProperties))
                launchConditions.Insert(1, new DoNotInstallOnTerminalServerLaunchCondition(TranslationFactory,
                    new TerminalServerDetection(), UrlOpenCommand, SetupStatusProvider, InteractionInvoker));

            // The install check gets the web request sender passed in at construction, the only
            // network dependency handed to the workflow here.
            var installCheckRunner = new InstallCheckRunner(SetupStatusProvider, EditionProperties, VersionHelper,
                PdfArchitectTool, new MachineInfoHelper(), _registry, new InstallCheck(_webRequestSender));
            // The silent installer reuses the same runner, license and directory helpers as the
            // wizard.
            var verySilentInstaller = new VerySilentInstaller(LicenseCheckerBuilder, LicenseStatusHelper, SetupRunner,
                InstallDirectoryHelper, ServiceLogonCheckHelper);

            // The workflow gets the shared logging helper and SetupRunner alongside the new
            // conditions and checkers.
            return new SetupWorkflow(launchConditions, SetupRunner, UserInputHelper, installCheckRunner,
                new CommandLineHelper(), mainWindowLauncher, verySilentInstaller, LoggingHelper);
        }
    }
}
