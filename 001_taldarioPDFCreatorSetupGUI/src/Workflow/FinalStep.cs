/*
 * Two final workflow steps that share the FinalView type and the FinalStep id. They differ only in
 * the view model bound to the view, FinalViewModel or FreeFinalViewModel, so the class used
 * decides the behaviour.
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

    public class FreeFinalStep : WorkflowStepBase<FreeFinalViewModel, FinalView>
    {
        public FreeFinalStep(FreeFinalViewModel viewModel, FinalView userControl) : base(viewModel, userControl, WorkflowStep.FinalStep)
        {
        }
    }
}
