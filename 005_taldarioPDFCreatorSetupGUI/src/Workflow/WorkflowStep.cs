/*
 * The step numbers are sparse and not in declaration order: Unknown is 0 and StartStep through
 * ServiceConfigStep are 1 to 3, while TrialExpiredStep (22) is declared before CheckMsiStep (10),
 * which makes declaration order differ from numeric order.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum WorkflowStep
    {
        Unknown,
        StartStep,
        OfflineActivationStep,
        ServiceConfigStep,
        ArchitectSecondChanceStep = 5,
        TrialExpiredStep = 22,
        CheckMsiStep = 10,
        ProgressStep = 50,
        ErrorStep = 75,
        FinalStep = 100
    }
}
