/*
 * Treats Success and SuccessWithProblems as an installation that worked; every other SetupResult
 * value returns false.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public static class SetupStatusShowErrorViewExtension
    {
        public static bool InstalledSuccessfully(this SetupStatus setupStatus)
        {
            switch (setupStatus.Result)
            {
                case SetupResult.Success:
                case SetupResult.SuccessWithProblems:
                    return true;
                default:
                    return false;
            }
        }
    }
}
