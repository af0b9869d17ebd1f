/*
 * Base for workflow steps that pairs a view model with a view. The constructor sets the view model
 * as the view's DataContext so that its bindings resolve. The requirement check, close button
 * behaviour and execution all forward to the view model.
 */
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public abstract class WorkflowStepBase<TViewModel, TView> : IWorkflowStep where TViewModel : IWorkflowViewModel where TView : UserControl
    {
        public WorkflowStep StepId { get; }
        public IWorkflowViewModel ViewModel { get; }
        public UserControl WindowContent { get; }

        protected WorkflowStepBase(TViewModel viewModel, TView userControl, WorkflowStep stepId)
        {
            ViewModel = viewModel;
            WindowContent = userControl;
            WindowContent.DataContext = ViewModel;
            StepId = stepId;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return ViewModel.IsStepRequired(userInput);
        }

        /// <summary>
        /// Evaluated on every read, so the view model can change the close button behaviour between
        /// calls.
        /// </summary>
        public CloseButtonAction CloseButtonAction => ViewModel.CloseButton();

        public Task ExecuteStep(UserInput userInput)
        {
            return ViewModel.ExecuteWorkflowStep(userInput);
        }
    }
}
