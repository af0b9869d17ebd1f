/*
 * Binds ProgressViewModel to ProgressView as the workflow step with id ProgressStep;
 * WorkflowStepBase supplies the behavior.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ProgressStep : WorkflowStepBase<ProgressViewModel, ProgressView>
    {
        public ProgressStep(ProgressViewModel viewModel, ProgressView userControl) : base(viewModel, userControl, WorkflowStep.ProgressStep)
        {
        }
    }
}
