/*
 * Design-time progress view model using default banners and translations, the do-nothing setup
 * runner and status provider, a process starter that launches nothing and a real window handle
 * provider.
 */
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeProgressViewModel : ProgressAdOfferViewModel
    {
        public DesignTimeProgressViewModel() : base(new DefaultBannerManagerFactory(), new DefaultLanguageTranslationUpdater(), new DesignTimeSetupRunner(), new DesignTimeSetupStatusProvider(), new DesignTimeProcessStarter(), new WindowHandleProvider())
        {
        }


    }
}
