/*
 * Adds nothing to the shared offer base except the business translation type. Install, skip, the
 * step-required check and the recorded answer all come from the base.
 */
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The PDF Architect offer of the business editions.
    /// </summary>
    public class ArchitectBusinessViewModel : ArchitectOfferViewModelBase<ArchitectBusinessTranslation>
    {
        public ArchitectBusinessViewModel(ITranslationUpdater translationUpdater, IPdfArchitectTool architectTool)
            : base(translationUpdater, architectTool)
        {
        }
    }
}
