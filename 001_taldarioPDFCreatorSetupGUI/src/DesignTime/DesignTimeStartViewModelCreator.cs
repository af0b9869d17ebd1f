/*
 * Design-time start view model creator that hands the base a mix of do-nothing parts and real
 * helpers: professional edition data, default translations, an empty license checker builder, an
 * update manager that throws when checking, and an install directory helper over an empty
 * directory with free edition data.
 */
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using SystemWrapper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeStartViewModelCreator : StartViewModelCreator
    {
        /// <summary>
        /// The license command gets its own new interaction request and a location provider whose
        /// paths are null. Its markdown interaction therefore does not go through the creator's own
        /// request.
        /// </summary>
        public DesignTimeStartViewModelCreator() : base(new ProfessionalEditionProperties(),
            new DefaultLanguageTranslationUpdater(), new DesignTimeTranslationHelper(), new EmptyLicenseCheckerBuilder(),
            new InteractionRequest(), new InteractionInvoker(), new DesignTimePdfArchitectTool(),
            new LicenseStatusHelper(), new UrlOpenCommand(new DesignTimeProcessStarter()),
            new DesignTimeUpdateManager(), new EnvironmentWrap(), new SetupStatusProvider(),
            new InstallDirectoryHelper(new DesignTimeDirectory(),new FreeEditionProperties()), new DefaultBannerManagerFactory(),new ShowLicenseCommand(new InteractionRequest(), new DesignTimeRuntimeFileLocationProvider()))
        {
        }
    }
}
