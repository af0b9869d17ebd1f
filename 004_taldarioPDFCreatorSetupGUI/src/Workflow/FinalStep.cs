/*
 * Binds FinalViewModel to FinalView as the workflow step with id FinalStep; the behavior lives in
 * WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class FinalStep : WorkflowStepBase<FinalViewModel, FinalView>
    {
        public FinalStep(FinalViewModel viewModel, FinalView userControl) : base(viewModel, userControl, WorkflowStep.FinalStep)
        {
        }
    }
}
