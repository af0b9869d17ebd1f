/*
 * Workflow step that binds OfflineActivationViewModel to OfflineActivationView under the
 * OfflineActivationStep id; all of its behaviour comes from WorkflowStepBase and the view model.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class OfflineActivationStep : WorkflowStepBase<OfflineActivationViewModel, OfflineActivationView>
    {
        public OfflineActivationStep(OfflineActivationViewModel viewModel, OfflineActivationView userControl) : base(viewModel, userControl,
            WorkflowStep.OfflineActivationStep)
        {
        }
    }
}
