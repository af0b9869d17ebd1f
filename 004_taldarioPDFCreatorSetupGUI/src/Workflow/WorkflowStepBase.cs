/*
 * Common base for wizard steps: it binds a view to its view model through DataContext and passes
 * step queries and execution through to the view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public abstract class WorkflowStepBase<TViewModel, TView> : IWorkflowStep where TViewModel : IWorkflowViewModel where TView : UserControl
    {
        private readonly IWorkflowViewModel _viewModel;

        public WorkflowStep StepId { get; }

        public UserControl WindowContent { get; }

        protected WorkflowStepBase(TViewModel viewModel, TView userControl, WorkflowStep stepId)
        {
            _viewModel = viewModel;
            WindowContent = userControl;
            WindowContent.DataContext = _viewModel;
            StepId = stepId;
        }

        public bool IsStepRequired(UserInput userInput)
        {
            return _viewModel.IsStepRequired(userInput);
        }

        public CloseButtonAction CloseButtonAction => _viewModel.CloseButton();

        public event EventHandler ClosingRequest;
        public Task ExecuteStep(UserInput userInput)
        {
            // Copies the handlers subscribed to ClosingRequest at this moment onto the view
            // model's event. Handlers added to the step later are not passed on, and with none
            // subscribed nothing is added.
            _viewModel.ClosingRequest += ClosingRequest;

            return _viewModel.ExecuteWorkflowStep(userInput);
        }
    }
}
