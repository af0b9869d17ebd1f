/*
 * Design-time second-chance view model that uses default translations and an architect tool which
 * reports the latest version as not installed.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeArchitectSecondChanceViewModel : ArchitectSecondChanceViewModel
    {
        public DesignTimeArchitectSecondChanceViewModel() : base(new DefaultLanguageTranslationUpdater(), new DesignTimePdfArchitectTool())
        {
        }
    }
}
