/*
 * Binds StartViewModel to StartView as the step with id StartStep; WorkflowStepBase supplies the
 * behavior.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class StartStep : WorkflowStepBase<StartViewModel, StartView>
    {
        public StartStep(StartViewModel viewModel, StartView userControl) : base(viewModel, userControl, WorkflowStep.StartStep)
        {
        }
    }
}
