namespace taldario.PDFCreator.Setup.GUI
{
    public static class SetupStatusShowErrorViewExtension
    {
        /// <summary>
        /// Only Failed and Unknown (a setup aborted before any result) count as unsuccessful.
        /// SuccessWithProblems and any unlisted result count as installed.
        /// </summary>
        public static bool InstalledSuccessfully(this SetupStatus setupStatus)
        {
            switch (setupStatus.Result)
            {
                case SetupResult.Success:
                    return true;
                case SetupResult.SuccessWithProblems:
                    return true;
                case SetupResult.Failed:
                    return false;
                case SetupResult.Unknown:
                    return false;
                default:
                    return true;
            }
        }
    }
}
