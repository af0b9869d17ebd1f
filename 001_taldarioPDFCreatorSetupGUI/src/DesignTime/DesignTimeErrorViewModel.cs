/*
 * Design-time error view model wired with default translations, a fresh status provider, the setup
 * runner that installs nothing, professional edition data and a URL command whose process starter
 * launches nothing.
 */
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeErrorViewModel : ErrorViewModel
    {
        public DesignTimeErrorViewModel(): base(new DefaultLanguageTranslationUpdater(), new SetupStatusProvider(), new DesignTimeSetupRunner(), new ProfessionalEditionProperties(), new UrlOpenCommand(new DesignTimeProcessStarter()))
        {
        }


    }
}
