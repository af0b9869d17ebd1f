/*
 * Workflow step that joins CheckForRunningAppsViewModel to CheckRunningAppsView under the step id
 * CheckMsiStep; the base class sets the view's DataContext and delegates to the view model.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class CheckForRunningAppsStep : WorkflowStepBase<CheckForRunningAppsViewModel, CheckRunningAppsView>
    {
        public CheckForRunningAppsStep(CheckForRunningAppsViewModel viewModel, CheckRunningAppsView userControl)
            : base(viewModel, userControl, WorkflowStep.CheckMsiStep)
        {
        }
    }
}
