/*
 * Error workflow step that keeps its own typed reference to the ErrorViewModel, because the base
 * exposes only IWorkflowViewModel. This lets ShowError forward the exception and return the view
 * model's task.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ErrorStep : WorkflowStepBase<ErrorViewModel, ErrorView>, IErrorStep
    {
        private readonly ErrorViewModel _viewModel;

        public ErrorStep(ErrorViewModel viewModel, ErrorView userControl) : base(viewModel, userControl, WorkflowStep.ErrorStep)
        {
            _viewModel = viewModel;
        }

        public Task ShowError(Exception exception)
        {
            return _viewModel.ShowError(exception);
        }
    }
}
