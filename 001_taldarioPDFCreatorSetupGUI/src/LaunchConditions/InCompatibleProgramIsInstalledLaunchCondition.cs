/*
 * Refuses to start setup when programs listed as incompatible with this edition are installed,
 * looking for them among both MSI products and Inno Setup programs. The names found in both
 * lookups are merged into one translated message that names the edition. That message is shown as
 * an OK error dialog in interactive runs, always logged, and recorded as the
 * InCompatibleProgramInstalled exit reason in the shared setup status.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Shared;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public class InCompatibleProgramIsInstalledLaunchCondition : LaunchConditionBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IInstalledProgramsHelper _installedProgramsHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInteractionInvoker _interactionInvoker;
        private readonly IEditionProperties _editionProperties;

        public InCompatibleProgramIsInstalledLaunchCondition(
            ITranslationFactory translationFactory,
            ISetupStatusProvider setupStatusProvider,
            IInteractionInvoker interactionInvoker,
            IInstalledProgramsHelper installedProgramsHelper,
            IEditionProperties editionProperties) : base(translationFactory)
        {
            _setupStatusProvider = setupStatusProvider;
            _interactionInvoker = interactionInvoker;
            _installedProgramsHelper = installedProgramsHelper;
            _editionProperties = editionProperties;
        }

        public override ExitReason CheckCondition(bool isInteractive)
        {
            var installedMsi = _installedProgramsHelper.GetInstalledMsiPrograms(_editionProperties.InCompatibleProductsMsi, false);
            var installedInnoSetup = _installedProgramsHelper.GetInstalledInnoSetupPrograms(
                _editionProperties.InCompatibleProductsInnoSetup);

            // Both lookups came back empty, so setup passes and nothing is written to the status.
            if (installedMsi.Count == 0 && installedInnoSetup.Count==0)
                return ExitReason.Success;

            // No new list is built: the MSI result itself gets the Inno Setup names appended,
            // which puts MSI names first.
            var allInstalledIncompatiblePrograms = installedMsi;
            allInstalledIncompatiblePrograms.AddRange(installedInnoSetup);

            // For example, MSI finds A and Inno Setup finds B, so the message lists "A\nB" under
            // the edition name.
            var incompatibleProgramsDetected = Translation.IncompatibleProgramInstalled(_editionProperties.EditionName, allInstalledIncompatiblePrograms);

            if (isInteractive)
                NotifyUser(incompatibleProgramsDetected);

            Logger.Error(incompatibleProgramsDetected);

            _setupStatusProvider.Status.ExitReason = ExitReason.InCompatibleProgramInstalled;
            return ExitReason.InCompatibleProgramInstalled;
        }

        private void NotifyUser(string message)
        {
            var conflictingProgramsInteraction = new MessageInteraction(message, MessageOptions.OK,
                MessageIcon.Error);
            _interactionInvoker.Invoke(conflictingProgramsInteraction);
        }
    }
}
