/*
 * Decides at setup launch whether an existing installation of this edition makes the run an
 * update, a same-version reinstall or a refused downgrade. It first asks the Inno Setup helper
 * about the edition's Inno Setup GUID, then reads the installed MSI version by upgrade code and
 * compares it with the running setup's application version. The verdict goes into the shared setup
 * status as well as the return value: IsUpdate always, and ExitReason only on refusal.
 */
using NLog;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using Translatable;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public class CheckEditionUpdateOrExitLaunchCondition : LaunchConditionBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly ISetupStatusProvider _setupStatusProvider;
        private readonly IInnoSetupHelper _innoSetupHelper;
        private readonly IInteractionInvoker _interactionInvoker;
        private readonly IMsiHelper _msiHelper;
        private readonly IEditionProperties _editionProperties;

        public CheckEditionUpdateOrExitLaunchCondition(
            ITranslationFactory translationFactory,
            IPDFCreatorVersionHelper versionHelper,
            ISetupStatusProvider setupStatusProvider,
            IInnoSetupHelper innoSetupHelper,
            IInteractionInvoker interactionInvoker,
            IMsiHelper msiHelper,
            IEditionProperties editionProperties) : base(translationFactory)
        {
            _versionHelper = versionHelper;
            _setupStatusProvider = setupStatusProvider;
            _innoSetupHelper = innoSetupHelper;
            _interactionInvoker = interactionInvoker;
            _msiHelper = msiHelper;
            _editionProperties = editionProperties;
        }

        public override ExitReason CheckCondition(bool isInteractive)
        {
            // An Inno Setup installation of the edition counts as an update at once, with no
            // version comparison.
            if (_innoSetupHelper.IsProductInstalled(_editionProperties.InnoSetupInstallGuid))
            {
                _setupStatusProvider.Status.IsUpdate = true;
                return ExitReason.Success;
            }

            var installedVersion = _msiHelper.GetInstalledVersion(_editionProperties.MsiUpgradeCodeGuid);
            // No MSI installation was found, so this is a fresh install and IsUpdate keeps
            // whatever value it already had.
            if (installedVersion == null)
                return ExitReason.Success;

            var thisVersion = _versionHelper.GetApplicationVersion();

            // For example, installed 5.1 against this setup's 5.0 is refused. The error dialog
            // appears only in interactive runs, but the log entry and status are always written.
            if (installedVersion > thisVersion)
            {
                if (isInteractive)
                {
                    var interaction = new MessageInteraction(Translation.HigherVersionInstalled, MessageOptions.OK,
                        MessageIcon.Error);
                    _interactionInvoker.Invoke(interaction);
                }
                Logger.Error($"Version {thisVersion} can not be installed over {installedVersion}.");
                _setupStatusProvider.Status.IsUpdate = false;
                _setupStatusProvider.Status.ExitReason = ExitReason.HigherVersionInstalled;
                return ExitReason.HigherVersionInstalled;
            }

            // With equal versions the run is not an update, yet setup may still proceed.
            if (installedVersion == thisVersion)
            {
                _setupStatusProvider.Status.IsUpdate = false;
                return ExitReason.Success;
            }
            // Only a lower installed version reaches this point and marks the run as an update.
            _setupStatusProvider.Status.IsUpdate = true;

            return ExitReason.Success;
        }
    }
}
