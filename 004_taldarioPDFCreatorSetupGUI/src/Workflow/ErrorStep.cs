/*
 * Workflow step for the error screen with id ErrorStep; it keeps a typed reference to its view
 * model so ShowError can forward the exception.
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

        /// <summary>
        /// Returns the view model's task unchanged, so callers can await the display.
        /// </summary>
        public Task ShowError(Exception exception)
        {
            return _viewModel.ShowError(exception);
        }
    }
}
