namespace taldario.PDFCreator.Setup.GUI
{
    public static class SetupStatusShowErrorViewExtension
    {
        /// <summary>
        /// Only Failure and Aborted count as unsuccessful. SuccessWithProblems and any unlisted
        /// result count as installed.
        /// </summary>
        public static bool InstalledSuccessfully(this SetupStatus setupStatus)
        {
            switch (setupStatus.Result)
            {
                case SetupResult.Success:
                    return true;
                case SetupResult.SuccessWithProblems:
                    return true;
                case SetupResult.Failure:
                    return false;
                case SetupResult.Aborted:
                    return false;
                default:
                    return true;
            }
        }
    }
}
