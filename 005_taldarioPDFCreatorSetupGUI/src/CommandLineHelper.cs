/*
 * Copies command-line switches into a UserInput that already holds defaults, so only switches that
 * are present change a value. The flags NoIcons, DisableContextMenu and DisableStartMenu are the
 * exception and are always overwritten. Evaluate reads every value switch through one parser, then
 * picks the setup mode, and finally the selected components, each step writing straight into the
 * caller's object.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using ProjectConstants;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CommandLineHelper : ICommandLineHelper
    {
        public void Evaluate(UserInput userInput, string[] args)
        {
            var clp = new CommandLineParser(args);

            // The three license switches are read in this order and each one overwrites the last,
            // so when several are given LicenseKey wins over PDFCreatorServerLicenseKey, which
            // wins over PDFCreatorLicenseKey.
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

            // When NoIcons is missing the shortcut flag becomes true, even if the default input
            // had it false.
            userInput.DesktopShortcutIsSelected = !clp.HasArgument("NoIcons");

            if (clp.HasArgumentWithValue("ServiceUsername"))
                userInput.ServiceUsername = clp.GetArgument("ServiceUsername");

            if (clp.HasArgumentWithValue("ServicePassword"))
                userInput.ServicePassword = clp.GetArgument("ServicePassword");

            userInput.DisableContextMenu = clp.HasArgument("DisableContextMenu");
            userInput.DisableStartMenu = clp.HasArgument("DisableStartMenu");

            userInput.SetupMode = DetermineSetupMode(clp);

            EvaluateComponents(clp, userInput);
        }

        private SetupMode DetermineSetupMode(CommandLineParser clp)
        {
            // Silent is tested first, so passing both Silent and VerySilent yields Silent, and
            // passing neither gives Interactive.
            if (clp.HasArgument("Silent"))
                return SetupMode.Silent;
            if (clp.HasArgument("VerySilent"))
                return SetupMode.VerySilent;

            return SetupMode.Interactive;
        }

        private void EvaluateComponents(CommandLineParser clp, UserInput userInput)
        {
            // Without a Components value the component flags keep their defaults; with one, every
            // flag below is reset from that value.
            if (!clp.HasArgumentWithValue("Components"))
                return;

            string components = clp.GetArgument("Components");

            // A feature counts as selected if its name appears anywhere in the value, ignoring
            // case. Separators are not parsed, so a name inside a longer token also matches.
            userInput.PdfArchitectIsSelected = components.IndexOf(FeatureConstants.PdfArchitect.Name, StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.HotFolderIsSelected = components.IndexOf(FeatureConstants.HotFolder.Name, StringComparison.InvariantCultureIgnoreCase) >= 0;
            userInput.Images2PdfIsSelected = components.IndexOf(FeatureConstants.Images2PDF.Name, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }
    }
}
