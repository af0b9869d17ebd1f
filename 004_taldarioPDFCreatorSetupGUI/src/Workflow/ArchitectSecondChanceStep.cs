/*
 * Pairs ArchitectSecondChanceViewModel with ArchitectSecondChanceView as a workflow step with
 * StepId ArchitectSecondChanceStep; WorkflowStepBase binds the view and forwards all calls.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ArchitectSecondChanceStep : WorkflowStepBase<ArchitectSecondChanceViewModel, ArchitectSecondChanceView>
    {
        public ArchitectSecondChanceStep(ArchitectSecondChanceViewModel viewModel, ArchitectSecondChanceView userControl) : base(viewModel, userControl, WorkflowStep.ArchitectSecondChanceStep)
        {
        }
    }
}
