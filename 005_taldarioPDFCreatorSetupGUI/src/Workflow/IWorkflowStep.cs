using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowStep
    {
        /// <summary>
        /// Raised when the step asks the hosting window to close.
        /// </summary>
        event EventHandler ClosingRequest;

        WorkflowStep StepId { get; }
        UserControl WindowContent { get; }

        /// <summary>
        ///     Determines whether to show the step based on the given input
        /// </summary>
        /// <returns>true to show the current page, false to skip this page</returns>
        bool IsStepRequired(UserInput userInput);

        /// <summary>
        /// What the window's close button does while this step is shown.
        /// </summary>
        CloseButtonAction CloseButtonAction { get; }

        /// <summary>
        ///     Processes the user input
        /// </summary>
        Task ExecuteStep(UserInput userInput);
    }
}
