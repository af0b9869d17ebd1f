/*
 * Stops installation on machines where terminal server detection reports remote desktop services.
 * On a hit, the error is always logged, TerminalServerEditionIsRequired is stored in the shared
 * setup status and also returned. In interactive runs a Yes/No error message comes first, and a
 * Yes answer opens an information page through the URL command.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public class DoNotInstallOnTerminalServerLaunchCondition : LaunchConditionBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly ITerminalServerDetection _terminalServerDetection;
        private readonly IUrlOpenCommand _urlOpenCommand;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInteractionInvoker _interactionInvoker;

        public DoNotInstallOnTerminalServerLaunchCondition(ITranslationFactory translationFactory, ITerminalServerDetection terminalServerDetection, IUrlOpenCommand urlOpenCommand, ISetupStatusProvider setupStatusProvider, IInteractionInvoker interactionInvoker) : base(translationFactory)
        {
            _terminalServerDetection = terminalServerDetection;
            _urlOpenCommand = urlOpenCommand;
            _setupStatusProvider = setupStatusProvider;
            _interactionInvoker = interactionInvoker;
        }

        public override ExitReason CheckCondition(bool isInteractive)
        {
            // A machine that is not a terminal server passes, and the status is left untouched.
            if (!_terminalServerDetection.IsTerminalServer())
                return ExitReason.Success;

            // Silent runs skip the dialog and only log the error and record the exit reason.
            if (isInteractive)
                NotifyUser();

            Logger.Error("PDFCreator Terminal Server is required for machines running remote desktop services.");

            _setupStatusProvider.Status.ExitReason = ExitReason.TerminalServerEditionIsRequired;
            return ExitReason.TerminalServerEditionIsRequired;
        }

        /// <summary>
        /// Joins the two translated texts with a blank line between them. The response is read
        /// right after Invoke, so this relies on Invoke returning only once the user has answered;
        /// any answer other than Yes just closes the notice.
        /// </summary>
        private void NotifyUser()
        {
            var message = Translation.TerminalServerIsRequired + "\n\n" + Translation.LikeToLearnMoreAboutPDFCreatorTs;
            var interaction = new MessageInteraction(message, MessageOptions.YesNo,
                MessageIcon.Error);
            _interactionInvoker.Invoke(interaction);

            if (interaction.Response == MessageResponse.Yes)
            {
                _urlOpenCommand.Execute("https://go.vendor.example/pdfcreator/setup/terminal-server-info");
            }
        }
    }
}
