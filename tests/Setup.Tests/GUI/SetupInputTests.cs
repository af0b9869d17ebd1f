/*
 * Tests three stages of the setup input. CommandLineHelper turns the command line into a
 * UserInput. UserInputHelper then applies the edition's restrictions to it. SetupParamsHelper
 * turns a UserInput into installer property arguments. Evaluate splits the command line on spaces,
 * dropping empty parts, and hands them to CommandLineHelper with a fresh UserInput. The
 * UserInputHelper factory builds the helper for a named edition with a settable domain check, the
 * fake architect tool and the in-memory registry.
 */
using System;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.GUI
{
    public class SetupInputTests
    {
        private readonly TestArchitectTool _architectTool = new TestArchitectTool();
        private readonly TestRegistry _registry = new TestRegistry();

        private class Domain : IKernel32
        {
            /// <summary>
            /// Answers the domain membership query from this flag.
            /// </summary>
            public bool PartOfDomain { get; set; }
            public bool ComputerIsPartOfDomain() => PartOfDomain;
        }

        private static UserInput Evaluate(string commandLine)
        {
            var userInput = new UserInput();
            // An empty line yields no arguments, and no argument can contain a space, as the paths
            // used here show.
            new CommandLineHelper().Evaluate(userInput, commandLine.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            return userInput;
        }

        private UserInputHelper UserInputHelper(string productName, bool partOfDomain = false)
        {
            var edition = EditionHelper.GetEditionProperties(productName);
            return new UserInputHelper(edition, _architectTool, new DefaultInstallPathProvider(edition), new Domain { PartOfDomain = partOfDomain }, _registry);
        }

        [Theory]
        [InlineData("", SetupMode.Interactive)]
        [InlineData("/Silent", SetupMode.Silent)]
        [InlineData("/verysilent", SetupMode.VerySilent)]
        [InlineData("/VerySilent /Silent", SetupMode.Silent)]
        public void CommandLine_SetsTheSetupMode(string commandLine, SetupMode setupMode)
        {
            Assert.Equal(setupMode, Evaluate(commandLine).SetupMode);
        }

        [Theory]
        [InlineData("/PDFCreatorLicenseKey=A", "A")]
        [InlineData("/LicenseKey=C /PDFCreatorServerLicenseKey=B /PDFCreatorLicenseKey=A", "C")]
        [InlineData("/PDFCreatorServerLicenseKey=B /PDFCreatorLicenseKey=A", "B")]
        [InlineData("/LicenseKey=", "")]
        public void CommandLine_TheLicenseKeySwitchesWinInTheirOrder(string commandLine, string licenseKey)
        {
            Assert.Equal(licenseKey, Evaluate(commandLine).LicenseKey);
        }

        [Fact]
        public void CommandLine_OptionsOverwriteTheDefaults()
        {
            // One command line sets the directory, shortcuts, proxy, service user, start menu and
            // components at once.
            var userInput = Evaluate("/Dir=/opt/pdf /NoIcons /ProxyName=proxy:80 /ServiceUsername=svc /DisableStartMenu /Components=hotfolder,pdfarchitect");

            Assert.Equal(("/opt/pdf", false, "proxy:80", "svc"), (userInput.InstallDirectory, userInput.DesktopShortcutIsSelected,
                userInput.ProxySettings.ProxyAddress, userInput.ServiceUsername));
            // Only the start menu was disabled, so the context menu flag keeps its default.
            Assert.Equal((true, false), (userInput.DisableStartMenu, userInput.DisableContextMenu));
            // /Components lists what is selected; Images2Pdf is not listed and ends up cleared.
            Assert.Equal((true, true, false), (userInput.PdfArchitectIsSelected, userInput.HotFolderIsSelected, userInput.Images2PdfIsSelected));
        }

        [Theory]
        [InlineData("PDFCreator", true, SetupMode.Interactive)]
        [InlineData("PDFCreator", false, SetupMode.VerySilent)]
        [InlineData("PDFCreator Professional", true, SetupMode.VerySilent)]
        public void Restrictions_TheFreeEditionInstallsSilentlyOnlyOutsideADomain(string productName, bool partOfDomain, SetupMode setupMode)
        {
            var userInput = Evaluate("/VerySilent");

            UserInputHelper(productName, partOfDomain).ApplyRestrictions(userInput);

            Assert.Equal(setupMode, userInput.SetupMode);
        }

        [Theory]
        [InlineData("PDFCreator", false, true, true)]
        [InlineData("PDFCreator", true, false, true)]
        [InlineData("PDFCreator Server", false, false, false)]
        public void Restrictions_OnlyClearSelectionsTheEditionDoesNotOffer(string productName, bool architectInstalled, bool architect, bool tools)
        {
            _architectTool.LatestInstalled = architectInstalled;
            var userInput = new UserInput();

            UserInputHelper(productName).ApplyRestrictions(userInput);

            // The hot folder and Images2Pdf share the same expected flag.
            Assert.Equal((architect, tools, tools), (userInput.PdfArchitectIsSelected, userInput.HotFolderIsSelected, userInput.Images2PdfIsSelected));
        }

        [Fact]
        public void SetupParams_PassTheUserInputAsMsiProperties()
        {
            var userInput = new UserInput
            {
                Images2PdfIsSelected = false, InstallDirectory = @"C:\A ""B""", ServiceUsername = "svc", ServicePassword = "pw",
                UsesOfflineActivation = true, DisableContextMenu = true
            };
            userInput.ProxySettings.ProxyAddress = "proxy:80";
            userInput.ProxySettings.ProxyUsername = "u";

            // Each value is quoted with inner quotes doubled, so C:\A "B" becomes "C:\A ""B""";
            // the verbatim string doubles them again. Images2Pdf is missing from ADDLOCAL because
            // it was deselected, and PROXYPASSWORD is empty because only address and user were
            // set.
            Assert.Equal(@"ADDLOCAL=""MAINPROGRAM,HOTFOLDER,DESKTOP_SHORTCUT,HOTFOLDER_DESKTOP_SHORTCUT"" NOINSTALLCHECK=""1"" Reboot=""ReallySuppress"" " +
                         @"INSTALLDIR=""C:\A """"B"""""" SERVICEUSERNAME=""svc"" SERVICEPASSWORD=""pw"" PROXYNAME=""proxy:80"" PROXYUSERNAME=""u"" " +
                         @"PROXYPASSWORD="""" DISABLE_LICENSING_SERVICE=""1"" NOCONTEXTMENU=""1""",
                new SetupParamsHelper().GetSetupArgs(userInput));
        }
    }
}
