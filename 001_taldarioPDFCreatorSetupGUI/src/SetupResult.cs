namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Ordered from worst to best; Unknown is zero, so an unset value means no result was reported.
    /// </summary>
    public enum SetupResult
    {
        /// <summary>
        ///     When the result is unknown and the application has crashed.
        /// </summary>
        Unknown = 0,

        /// <summary>
        ///     Returned when the installation failed and PDFCreator was not installed at all.
        /// </summary>
        Failed = 1,


        /// <summary>
        ///     Returned when the installation has trown an warning.
        /// </summary>
        SuccessWithProblems = 2,

        /// <summary>
        ///     Returned when PDFCreator was successfully installed with no warnings at all.
        /// </summary>
        Success = 3,
    }
}
