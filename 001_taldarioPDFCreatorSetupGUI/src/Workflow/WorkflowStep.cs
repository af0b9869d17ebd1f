namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    ///     Defines all steps available and gives them a number/value
    /// </summary>
    public enum WorkflowStep
    {
        /// <summary>
        /// Ids are not consecutive, so don't use them as an index; Unknown is zero and is the
        /// default.
        /// </summary>
        Unknown = 0,
        StartStep = 1,
        OfflineActivationStep = 2,
        ServiceConfigStep = 3,
        ArchitectSecondChanceStep = 5,
        CheckMsiStep = 10,
        ProgressStep = 50,
        ErrorStep = 75,
        FinalStep = 100
    }
}
