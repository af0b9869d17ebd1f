/*
 * Declares the wizard steps for the free and business editions' second offer. Each step only
 * passes its view model, view and step id to WorkflowStepBase, which holds all the behaviour.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ArchitectSecondChanceStep : WorkflowStepBase<ArchitectSecondChanceViewModel, ArchitectSecondChanceView>
    {
        /// <summary>
        /// The base sets the view's DataContext to this view model.
        /// </summary>
        public ArchitectSecondChanceStep(ArchitectSecondChanceViewModel viewModel, ArchitectSecondChanceView userControl) : base(viewModel, userControl, WorkflowStep.ArchitectSecondChanceStep)
        {
        }
    }

    /// <summary>
    /// ArchitectBusinessStep reuses the ArchitectSecondChanceStep id, with its own view and view
    /// model.
    /// </summary>
    public class ArchitectBusinessStep : WorkflowStepBase<ArchitectBusinessViewModel, ArchitectBusinessView>
    {
        public ArchitectBusinessStep(ArchitectBusinessViewModel viewModel, ArchitectBusinessView userControl) : base(viewModel, userControl, WorkflowStep.ArchitectSecondChanceStep)
        {
        }
    }
}
