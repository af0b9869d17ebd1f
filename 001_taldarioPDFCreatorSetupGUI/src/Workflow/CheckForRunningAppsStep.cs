/*
 * Pairs CheckForRunningAppsViewModel with its view as a workflow step, and reports
 * WorkflowStep.CheckMsiStep as its step id.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class CheckForRunningAppsStep : WorkflowStepBase<CheckForRunningAppsViewModel, CheckRunningAppsView>
    {
        public CheckForRunningAppsStep(CheckForRunningAppsViewModel viewModel, CheckRunningAppsView userControl) : base(viewModel, userControl,
            WorkflowStep.CheckMsiStep)
        { }
    }
}
