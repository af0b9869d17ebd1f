/*
 * Shows the license text: on execution it reads the markdown file named by the location provider
 * and awaits an interaction request that displays it.
 */
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using System.IO;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    public class ShowLicenseCommand : AsyncCommandBase
    {
        private readonly IInteractionRequest _interactionRequest;
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;

        public ShowLicenseCommand(IInteractionRequest interactionRequest,IRuntimeFileLocationProvider runtimeFileLocationProvider)
        {
            _interactionRequest = interactionRequest;
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
        }

        public override bool CanExecute(object parameter)
        {
            // Always executable, because no state gates the license display.
            return true;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            string licenseFile = _runtimeFileLocationProvider.LicenseMarkdownFile;

            var interaction = new ShowMarkdownInteraction();

            // The file is read synchronously before the interaction is raised, so a missing or
            // unreadable file throws out of ExecuteAsync and nothing is shown.
            interaction.Markdown = File.ReadAllText(licenseFile);
            await _interactionRequest.RaiseAsync(interaction);
        }
    }
}
