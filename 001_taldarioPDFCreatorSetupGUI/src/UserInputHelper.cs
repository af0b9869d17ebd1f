/*
 * Builds the initial UserInput for a setup run and trims it to what the edition and machine allow.
 * GenerateDefaultUserInput takes the language from a registry value or the UI culture, then asks
 * the install path provider for a directory. ApplyRestrictions is applied to a UserInput
 * afterwards. It forces interactive mode on domain computers when the edition forbids silent
 * installs, and it clears feature selections the edition does not offer.
 */
using System.Globalization;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI
{
    public class UserInputHelper : IUserInputHelper
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfArchitectTool _architectTool;
        private readonly IDefaultInstallPathProvider _defaultInstallPathProvider;
        private readonly IKernel32 _kernel32;
        private readonly IRegistry _registry;

        public UserInputHelper(IEditionProperties editionProperties, IPdfArchitectTool architectTool, IDefaultInstallPathProvider defaultInstallPathProvider,
            IKernel32 kernel32, IRegistry registry)
        {
            _editionProperties = editionProperties;
            _architectTool = architectTool;
            _defaultInstallPathProvider = defaultInstallPathProvider;
            _kernel32 = kernel32;
            _registry = registry;
        }

        public void ApplyRestrictions(UserInput userInput)
        {
            if (!_editionProperties.AllowSilentInDomain && _kernel32.ComputerIsPartOfDomain())
                userInput.SetupMode = SetupMode.Interactive; // no silent installation allowed in Domain, fall back to interactive

            // The &= can only turn a selection off: true stays true only when the edition offers
            // the feature, and false is never turned on. PDF Architect is also deselected when its
            // latest version is already installed.
            userInput.PdfArchitectIsSelected &= _editionProperties.OfferPdfArchitect && !_architectTool.LatestVersionIsInstalled();
            userInput.HotFolderIsSelected &= _editionProperties.OfferHotFolder;
            userInput.Images2PdfIsSelected &= _editionProperties.OfferImages2Pdf;
        }

        public UserInput GenerateDefaultUserInput()
        {
            var userInput = new UserInput();

            var setupLanguage = _registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator", "SetupLanguage", null);

            // A missing key or value gives null and falls back to the current UI culture's two-letter code, e.g.
            // "de".
            if (setupLanguage != null)
            {
                // Any non-null registry value is turned into a string with ToString and used as
                // is.
                userInput.LanguageIso2LetterCode = setupLanguage.ToString();
            }
            else
            {
                userInput.LanguageIso2LetterCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            userInput.InstallDirectory = _defaultInstallPathProvider.GetPath(); // Use this after setting language to update path

            return userInput;
        }
    }
}
