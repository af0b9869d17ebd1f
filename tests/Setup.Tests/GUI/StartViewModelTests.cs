/*
 * Exercises the start screen view model built by StartViewModelCreator. It uses real translation,
 * license, update and install-directory helpers together with the test hosts for directories,
 * processes, downloads and dialogs. Start composes the view model for a named edition. Each test
 * calls ExecuteWorkflowStep with the shared UserInput, which returns a step whose IsCompleted
 * shows whether the screen lets the setup go on. The test then runs commands such as
 * StartInstallCommand or CheckLicenseKeyCommand. Results are read from the UserInput, the step,
 * the recorded directories and the interactions the overlay recorded.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Xunit;

namespace Setup.Tests.GUI
{
    public class StartViewModelTests
    {
        /// <summary>
        /// The key in the form the tests expect to find in the UserInput; the license test feeds it
        /// in lower case.
        /// </summary>
        private const string Key = "ABCDE-12345-FGHIJ-67890-KLMNO-PQRST";
        private readonly Overlay _overlay = new Overlay();
        private readonly TestDirectory _directory = new TestDirectory();
        private readonly TestArchitectTool _architectTool = new TestArchitectTool();
        /// <summary>
        /// Shared input whose directory starts as /opt/tools; the install test expects the edition
        /// folder appended.
        /// </summary>
        private readonly UserInput _userInput = new UserInput { InstallDirectory = "/opt/tools" };
        private readonly SetupStatusProvider _setupStatusProvider = new SetupStatusProvider();

        private StartViewModelCreator Start(string productName)
        {
            var edition = EditionHelper.GetEditionProperties(productName);
            var processes = new ProcessRecorder();
            // SetupComposition is used only for its LicenseCheckerBuilder, with null for the hosts
            // it is not given here.
            var licenseCheckerBuilder = new SetupComposition(edition, null, processes, null, null, null, _architectTool, null).LicenseCheckerBuilder;
            var updateManager = new UpdateManager(edition, new TestVersion(), _overlay.Request, processes, new TestEnvironment(), new TestDownloader());
            var showLicense = new ShowLicenseCommand(_overlay.Request, new RuntimeFileLocationProvider(new AssemblyHelper()));

            return new StartViewModelCreator(edition, _overlay.Translations, new TranslationHelper(_overlay.Translations), licenseCheckerBuilder,
                _overlay.Request, _overlay.Invoker, _architectTool, new LicenseStatusHelper(), new UrlOpenCommand(processes), updateManager,
                new TestEnvironment(), _setupStatusProvider, new InstallDirectoryHelper(_directory, edition), new DefaultBannerManagerFactory(), showLicense);
        }

        [Fact]
        public async Task Install_WithAWritableDirectory_FinishesTheStepWithThePDFCreatorFolder()
        {
            var startViewModel = Start("PDFCreator");
            // The step hands the UserInput to the view model; the returned step is checked after
            // the install command ran.
            var step = startViewModel.ExecuteWorkflowStep(_userInput);

            await startViewModel.StartInstallCommand.ExecuteAsync(null);

            // Completed, the directory extended by the product folder, and no dialog shown.
            Assert.Equal((true, "/opt/tools/PDFCreator", 0), (step.IsCompleted, _userInput.InstallDirectory, _overlay.Shown.Count));
            Assert.Contains("/opt/tools/PDFCreator", _directory.Created);
        }

        [Fact]
        public void StartScreen_TellsTheViewOfAnUpdateFoundByTheLaunchConditions()
        {
            var startViewModel = Start("PDFCreator");
            var changed = new List<string>();
            startViewModel.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            // Set on the shared status before the step runs, where launch conditions would have
            // left it.
            _setupStatusProvider.Status.IsUpdate = true;

            startViewModel.ExecuteWorkflowStep(_userInput);

            // The step must raise PropertyChanged for IsUpdate, otherwise a bound view would keep
            // showing the old value.
            Assert.Contains("IsUpdate", changed);
        }

        [Fact]
        public async Task LicenseAgreement_ShowsTheLicenseShippedBesideTheProgram()
        {
            var startViewModel = Start("PDFCreator");

            // Cast to IAsyncCommand so the test can await the command.
            await ((IAsyncCommand)startViewModel.ShowLicenseCommand).ExecuteAsync(null);

            // The license is read from beside the program through RuntimeFileLocationProvider and
            // shown as one markdown interaction.
            Assert.StartsWith("# License Agreement", Assert.IsType<ShowMarkdownInteraction>(Assert.Single(_overlay.Shown)).Markdown);
        }

        [Fact]
        public async Task Install_WithoutAccessToTheDirectory_ShowsAMessageAndStays()
        {
            // TestDirectory throws UnauthorizedAccessException for any path under /denied.
            _userInput.InstallDirectory = "/denied/PDFCreator";
            var startViewModel = Start("PDFCreator");
            var step = startViewModel.ExecuteWorkflowStep(_userInput);

            await startViewModel.StartInstallCommand.ExecuteAsync(null);

            // The step stays open and the advanced options are expanded.
            Assert.Equal((false, true), (step.IsCompleted, startViewModel.ExpandAdvancedOptions));
            Assert.Equal(new StartViewTranslationCreator().NoAccessToPath, _overlay.LastMessage.Text);
        }

        [Fact]
        public async Task Install_WithAKeyTheLicenceServerRefuses_IsBlocked()
        {
            // Entered in lower case; the test expects it stored back in upper case.
            _userInput.LicenseKey = Key.ToLower();
            var startViewModel = Start("PDFCreator Professional");
            var step = startViewModel.ExecuteWorkflowStep(_userInput);
            // The key check runs before the install attempt and is expected to end with the
            // no-server-connection status.
            await startViewModel.CheckLicenseKeyCommand.ExecuteAsync(null);

            await startViewModel.StartInstallCommand.ExecuteAsync(null);

            Assert.Equal((Key, false, false), (_userInput.LicenseKey, startViewModel.LicenseStatus.LicenseIsValid, step.IsCompleted));
            Assert.Equal(new ActivationTranslation().NoServerConnection, startViewModel.LicenseStatus.StatusString);
            Assert.Equal(new StartViewTranslationCreator().LicenseActivationFailed, _overlay.LastMessage.Text);
        }

        [Theory]
        [InlineData("PDFCreator", false, true, true)]
        [InlineData("PDFCreator", true, false, true)]
        [InlineData("PDFCreator Server", false, false, false)]
        public void ComponentChoices_FollowTheEditionAndGoIntoTheUserInput(string productName, bool architectInstalled, bool showArchitect, bool showTools)
        {
            _architectTool.LatestInstalled = architectInstalled;
            var startViewModel = Start(productName);
            startViewModel.ExecuteWorkflowStep(_userInput);

            // Setting these on the view model writes through to the UserInput; Images2Pdf is left
            // alone and stays true.
            startViewModel.HotFolderIsSelected = false;
            startViewModel.PdfArchitectIsSelected = false;
            startViewModel.DesktopShortcutIsSelected = false;

            Assert.Equal((showArchitect, showTools, showTools), (startViewModel.ShowPdfArchitect, startViewModel.ShowHotFolder, startViewModel.ShowImages2Pdf));
            Assert.Equal((false, false, false, true), (_userInput.HotFolderIsSelected, _userInput.PdfArchitectIsSelected,
                _userInput.DesktopShortcutIsSelected, _userInput.Images2PdfIsSelected));
        }

        [Fact]
        public void LanguageSwitch_SetsTheLanguageAndTellsWhenTheSetupHasNoTexts()
        {
            var startViewModel = Start("PDFCreator");
            startViewModel.ExecuteWorkflowStep(_userInput);

            // Set by ISO code; the getter then gives the display name, and the flag says the setup
            // itself has no texts in that language.
            startViewModel.CurrentLanguage = "de";

            Assert.Equal(("Deutsch", "de", true),
                (startViewModel.CurrentLanguage, _userInput.LanguageIso2LetterCode, startViewModel.IsLanguageOnlyInApplication));
        }
    
        [Theory]
        [InlineData("Apply", "proxy.local:8080", "user")]
        [InlineData("Remove", "", "")]
        [InlineData("Cancel", "old:80", "")]
        public async Task ProxyDialog_AppliesRemovesOrKeepsTheProxySettings(string button, string address, string user)
        {
            _userInput.ProxySettings = new ProxySettings("old:80", "", "");
            // The answer fills the real proxy dialog with new values, presses one button and
            // returns the dialog's completion task.
            _overlay.Answer = interaction =>
            {
                var proxyDialog = new ProxySettingsViewModel(_overlay.Translations);
                var finished = proxyDialog.HandleInteraction((ProxySettingsInteraction)interaction);
                proxyDialog.ProxyAddress = "proxy.local:8080";
                proxyDialog.ProxyUsername = "user";
                var command = button == "Apply" ? proxyDialog.ApplyCommand : button == "Remove" ? proxyDialog.RemoveCommand : proxyDialog.CancelCommand;
                command.Execute(null);
                return finished;
            };
            var startViewModel = Start("PDFCreator Professional");
            startViewModel.ExecuteWorkflowStep(_userInput);

            // The command completes only after the overlay's answer, so the settings are final
            // when the asserts run.
            await startViewModel.ProxySettingsCommand.ExecuteAsync(null);

            Assert.Equal(address, _userInput.ProxySettings.ProxyAddress);
            Assert.Equal(user, _userInput.ProxySettings.ProxyUsername);
        }
    }
}
