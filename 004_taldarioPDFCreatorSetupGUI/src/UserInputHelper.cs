/*
 * Builds the initial UserInput and trims it to what the current edition and machine allow.
 * GenerateDefaultUserInput fills in the language and install directory. ApplyRestrictions can only
 * lower choices: it resets the setup mode and clears feature flags, and it never turns a flag on.
 */
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.Microsoft.Win32;
using System.Globalization;

namespace taldario.PDFCreator.Setup.GUI
{
    public class UserInputHelper : IUserInputHelper
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPdfEditorTool _architectTool;
        private readonly IDefaultInstallPathProvider _defaultInstallPathProvider;
        private readonly IKernel32 _kernel32;
        private readonly IRegistry _registry;

        public UserInputHelper(IEditionProperties editionProperties, IPdfEditorTool architectTool, IDefaultInstallPathProvider defaultInstallPathProvider, IKernel32 kernel32, IRegistry registry)
        {
            _editionProperties = editionProperties;
            _architectTool = architectTool;
            _defaultInstallPathProvider = defaultInstallPathProvider;
            _kernel32 = kernel32;
            _registry = registry;
        }

        public void ApplyRestrictions(UserInput userInput)
        {
            // Applies only to editions that disallow silent setup in a domain, and only on
            // domain-joined computers.
            if (!_editionProperties.AllowSilentInDomain && _kernel32.ComputerIsPartOfDomain())
            {
                //This is a additional security, when the GPU program is manipulated, the silent mode may run
                userInput.SetupMode = SetupMode.Default;
            }

            // The &= keeps a false selection false. The editor stays selected only when the
            // edition offers it as Create201501 or Create201503 and its latest version is not
            // already installed.
            userInput.PdfArchitectIsSelected &= (_editionProperties.OfferPdfEditor == PdfEditorOfferOptions.Create201501 ||
                                                 _editionProperties.OfferPdfEditor == PdfEditorOfferOptions.Create201503) && !_architectTool.LatestVersionIsInstalled();

            userInput.HotFolderIsSelected &= _editionProperties.OfferHotFolder;
            userInput.Images2PdfIsSelected &= _editionProperties.OfferImages2Pdf;
        }

        public UserInput GenerateDefaultUserInput()
        {
            var userInput = new UserInput();

            // A language stored earlier under HKLM takes precedence, and any non-null value is
            // used through ToString.
            var storedLocale = _registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator", "SetupLanguage", null);
            if (storedLocale != null)
            {
                userInput.LanguageIso2LetterCode = storedLocale.ToString();
            }
            else
            {
                // Falls back to the UI culture, e.g. "de" for a German UI.
                userInput.LanguageIso2LetterCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            userInput.InstallDirectory = _defaultInstallPathProvider.GetPath();

            return userInput;
        }
    }
}
