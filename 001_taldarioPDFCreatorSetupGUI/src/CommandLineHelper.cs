/*
 * Copies setup options from the command line onto a UserInput that already holds defaults. A field
 * is overwritten only when its argument is present, except the flag fields, which are always
 * reassigned. Evaluate reads each option through one CommandLineParser. It then derives the setup
 * mode and, when a Components value is given, the component selection.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CommandLineHelper : ICommandLineHelper
    {
        public void Evaluate(UserInput userInput, string[] args)
        {
            var clp = new CommandLineParser(args);

            // The three license key arguments write the same field, so when several are given the
            // last one checked wins: LicenseKey over PDFCreatorServerLicenseKey over
            // PDFCreatorLicenseKey.
            if (clp.HasArgumentWithValue("PDFCreatorLicenseKey"))
                userInput.LicenseKey = clp.GetArgument("PDFCreatorLicenseKey");

            if (clp.HasArgumentWithValue("PDFCreatorServerLicenseKey"))
                userInput.LicenseKey = clp.GetArgument("PDFCreatorServerLicenseKey");

            if (clp.HasArgumentWithValue("LicenseKey"))
                userInput.LicenseKey = clp.GetArgument("LicenseKey");

            if (clp.HasArgumentWithValue("ProxyName"))
                userInput.ProxySettings.ProxyAddress = clp.GetArgument("ProxyName");

            if (clp.HasArgumentWithValue("ProxyUsername"))
                userInput.ProxySettings.ProxyUsername = clp.GetArgument("ProxyUsername");

            if (clp.HasArgumentWithValue("ProxyPassword"))
                userInput.ProxySettings.ProxyPassword = clp.GetArgument("ProxyPassword");

            if (clp.HasArgumentWithValue("Lang"))
                userInput.LanguageIso2LetterCode = clp.GetArgument("Lang");

            if (clp.HasArgumentWithValue("Dir"))
                userInput.InstallDirectory = clp.GetArgument("Dir");

            // Reassigned on every run, so any default for the shortcut is replaced: true unless
            // NoIcons is present, whether or not it has a value.
            userInput.DesktopShortcutIsSelected = !clp.HasArgument("NoIcons");

            if (clp.HasArgumentWithValue("ServiceUsername"))
                userInput.ServiceUsername = clp.GetArgument("ServiceUsername");

            if (clp.HasArgumentWithValue("ServicePassword"))
                userInput.ServicePassword = clp.GetArgument("ServicePassword");

            // Both flags come from mere presence and are reset to false when absent, replacing any
            // default.
            userInput.DisableContextMenu = clp.HasArgument("DisableContextMenu");
            userInput.DisableStartMenu = clp.HasArgument("DisableStartMenu");

            userInput.SetupMode = DetermineSetupMode(clp);

            EvaluateComponents(clp, userInput);
        }

        private SetupMode DetermineSetupMode(CommandLineParser clp)
        {
            // Silent is tested first, so when both Silent and VerySilent are given the mode is
            // Silent.
            if (clp.HasArgument("Silent"))
                return SetupMode.Silent;

            if (clp.HasArgument("VerySilent"))
                return SetupMode.VerySilent;

            return SetupMode.Interactive;
        }

        private void EvaluateComponents(CommandLineParser clp, UserInput userInput)
        {
            // Without a Components value, the defaults for the three components stay untouched.
            if (!clp.HasArgumentWithValue("Components"))
                return;

            var commandLineComponents = clp.GetArgument("Components");
            // With a value, each component is selected exactly when its feature name occurs
            // anywhere in the value, ignoring case, so any component not named is switched off.
            userInput.PdfArchitectIsSelected =
                commandLineComponents.IndexOf(ProjectConstants.FeatureConstants.PdfArchitect.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.HotFolderIsSelected =
                commandLineComponents.IndexOf(ProjectConstants.FeatureConstants.HotFolder.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.Images2PdfIsSelected =
                commandLineComponents.IndexOf(ProjectConstants.FeatureConstants.Images2PDF.Name, System.StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
