/*
 * Start workflow steps that show StartView under the StartStep id, with either
 * StartViewModelCreator or StartViewModelServer as its data context. The class chosen decides
 * which view model drives the view.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class StartStep : WorkflowStepBase<StartViewModelCreator, StartView>
    {
        public StartStep(StartViewModelCreator viewModel, StartView userControl) : base(viewModel, userControl, WorkflowStep.StartStep)
        {
        }
    }

    public class StartStepServer : WorkflowStepBase<StartViewModelServer, StartView>
    {
        public StartStepServer(StartViewModelServer viewModel, StartView userControl) : base(viewModel, userControl, WorkflowStep.StartStep)
        {
        }
    }
}
