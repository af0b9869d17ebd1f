using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// The second PDF Architect offer of the free edition.
    /// </summary>
    public class ArchitectSecondChanceViewModel : ArchitectOfferViewModelBase<ArchitectSecondChanceViewTranslation>
    {
        public ArchitectSecondChanceViewModel(ITranslationUpdater translationUpdater, IPdfArchitectTool architectTool)
            : base(translationUpdater, architectTool)
        {
        }
    }
}
