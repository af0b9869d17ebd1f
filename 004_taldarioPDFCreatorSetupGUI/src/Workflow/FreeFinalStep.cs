/*
 * Reuses FinalView with FreeFinalViewModel under the same id, FinalStep, that FinalStep uses; the
 * behavior lives in WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class FreeFinalStep : WorkflowStepBase<FreeFinalViewModel, FinalView>
    {
        public FreeFinalStep(FreeFinalViewModel viewModel, FinalView userControl) : base(viewModel, userControl, WorkflowStep.FinalStep)
        {
        }
    }
}
