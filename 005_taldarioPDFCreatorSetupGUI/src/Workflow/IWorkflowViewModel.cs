using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    /// View-side counterpart of IWorkflowStep that drives the wizard.
    /// </summary>
    public interface IWorkflowViewModel
    {
        event EventHandler ClosingRequest;

        /// <summary>
        /// Same meaning as on IWorkflowStep: false skips the page.
        /// </summary>
        bool IsStepRequired(UserInput userInput);

        /// <summary>
        ///     Processes the user input and navigates to the next step in the workflow
        /// </summary>
        Task ExecuteWorkflowStep(UserInput userInput);

        /// <summary>
        ///     Returns the action of the close button on the current step
        /// </summary>
        CloseButtonAction CloseButton();
    }
}
