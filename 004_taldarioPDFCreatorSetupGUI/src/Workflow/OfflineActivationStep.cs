/*
 * Connects OfflineActivationViewModel to OfflineActivationView as the step with id
 * OfflineActivationStep; binding and delegation come from WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class OfflineActivationStep : WorkflowStepBase<OfflineActivationViewModel, OfflineActivationView>
    {
        public OfflineActivationStep(OfflineActivationViewModel viewModel, OfflineActivationView userControl) : base(viewModel, userControl, WorkflowStep.OfflineActivationStep)
        {
        }
    }
}
