/*
 * Design-time final view model built on the free variant but given professional edition
 * properties. It also gets default translations and banners, fixed version strings, a fresh status
 * provider and process starters that launch nothing, so URL and process actions have no effect.
 */
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeFinalViewModel : FreeFinalViewModel
    {
        public DesignTimeFinalViewModel() : base(new DefaultLanguageTranslationUpdater(),
            new UrlOpenCommand(new DesignTimeProcessStarter()),new DesignTimePDFCreatorVersionHelper(), new ProfessionalEditionProperties(), new DefaultBannerManagerFactory(), new SetupStatusProvider(), new DesignTimeProcessStarter())
        {
            
        }


    }
}
