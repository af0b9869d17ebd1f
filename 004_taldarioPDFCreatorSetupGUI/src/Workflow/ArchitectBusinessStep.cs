/*
 * Pairs ArchitectBusinessViewModel with ArchitectBusinessView as a workflow step whose StepId is
 * WorkflowStep.ArchitectSecondChanceStep; all step behavior comes from WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ArchitectBusinessStep : WorkflowStepBase<ArchitectBusinessViewModel, ArchitectBusinessView>
    {
        public ArchitectBusinessStep(ArchitectBusinessViewModel viewModel, ArchitectBusinessView userControl) : base(viewModel, userControl, WorkflowStep.ArchitectSecondChanceStep)
        {
        }
    }
}
