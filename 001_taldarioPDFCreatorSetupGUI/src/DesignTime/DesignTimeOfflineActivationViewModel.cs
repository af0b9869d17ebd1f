/*
 * Design-time offline activation view model using default translations, an empty license checker
 * builder, a real license status helper and a new interaction request, with null for the last two
 * dependencies.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeOfflineActivationViewModel : OfflineActivationViewModel
    {
        public DesignTimeOfflineActivationViewModel()
            : base(new DefaultLanguageTranslationUpdater(), new EmptyLicenseCheckerBuilder(),
                new LicenseStatusHelper(), new InteractionRequest(), null, null)
        {
        }
    }
}
