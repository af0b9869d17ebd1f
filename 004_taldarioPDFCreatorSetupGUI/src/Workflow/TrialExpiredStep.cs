/*
 * Connects TrialExpiredViewModel to TrialExpiredView as the step with id TrialExpiredStep; the
 * base class does the binding and delegation.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class TrialExpiredStep : WorkflowStepBase<TrialExpiredViewModel, TrialExpiredView>
    {
        public TrialExpiredStep(TrialExpiredViewModel viewModel, TrialExpiredView userControl)
            : base(viewModel, userControl, WorkflowStep.TrialExpiredStep)
        {
        }
    }
}
