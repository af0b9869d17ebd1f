/*
 * A launch condition that never blocks setup: it starts loading the banners for the default user
 * input's language on a background task and returns Success at once.
 */
using taldario.PDFCreator.Setup.GUI.Banners;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public class PreLoadBannersLaunchCondition : ILaunchCondition
    {
        private readonly IBannerManagerFactory _bannerManagerFactory;
        private readonly IUserInputHelper _userInputHelper;

        public PreLoadBannersLaunchCondition(IBannerManagerFactory bannerManagerFactory, IUserInputHelper userInputHelper)
        {
            _bannerManagerFactory = bannerManagerFactory;
            _userInputHelper = userInputHelper;
        }

        public ExitReason CheckCondition(bool isInteractive)
        {
            // Start a task but don't wait for it.
            Task.Run(async () =>
            {
                // Load all banners for current language async to be not blocking
                var userInput = _userInputHelper.GenerateDefaultUserInput();

                var bannerManager = _bannerManagerFactory.BuildBannerManager(userInput.LanguageIso2LetterCode);
                // The task is never awaited, so CheckCondition's result does not depend on whether
                // banner loading succeeds.
                await bannerManager.LoadBanners();
            });

            return ExitReason.Success;
        }
    }
}
