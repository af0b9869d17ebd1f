/*
 * Extends the final page with a random inline banner for the user's language, shown alongside the
 * normal final page. The banner load is started but not awaited. The step's completion therefore
 * still depends only on the base page's start command.
 */
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Threading.Tasks;
using System.Windows;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class FreeFinalViewModel : FinalViewModel
    {
        private readonly IPDFCreatorVersionHelper _pdfCreatorVersionHelper;
        private readonly IBannerManagerFactory _bannerManagerFactory;

        override public bool ShowBanner { get { return true; } }
        public UIElement BannerControl { get; private set; }

        public FreeFinalViewModel(ITranslationUpdater translationUpdater,
            IUrlOpenCommand urlOpenCommand, IPDFCreatorVersionHelper pdfCreatorVersionHelper,
            IEditionProperties editionProperties, IBannerManagerFactory bannerManagerFactory, ISetupStatusProvider setupStatusProvider, IProcessStarter processStarter)
            : base(translationUpdater, urlOpenCommand, pdfCreatorVersionHelper, editionProperties, setupStatusProvider, processStarter)
        {
            _pdfCreatorVersionHelper = pdfCreatorVersionHelper;
            _bannerManagerFactory = bannerManagerFactory;
        }

        public override async Task ExecuteWorkflowStep(UserInput userInput)
        {
            // Set before ApplyBanner because that method reads the language code from UserInput;
            // the base call sets it again to the same value.
            UserInput = userInput;
            ApplyBanner();
            await base.ExecuteWorkflowStep(userInput);
        }

        private async Task ApplyBanner()
        {
            var bannerManager = _bannerManagerFactory.BuildBannerManager(UserInput.LanguageIso2LetterCode);
            // The as cast turns any banner that is not an inline banner into null. Other banner
            // types, or no banner at all, leave BannerControl unset.
            var banner = await bannerManager.GetRandomBanner("setup_final") as taldario.Banners.InlineBanner;

            if (banner == null)
                return;

            BannerControl = banner.UiElement.Value;

            // BannerControl has a private auto setter that raises no notice, so the view learns of
            // the banner only through this call.
            RaisePropertyChanged(nameof(BannerControl));
        }
    }
}
