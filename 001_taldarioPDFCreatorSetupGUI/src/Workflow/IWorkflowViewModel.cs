/*
 * View-model side of a workflow step: applicability check, asynchronous execution against user
 * input, and close-button behavior.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowViewModel
    {
        bool IsStepRequired(UserInput userInput);
        Task ExecuteWorkflowStep(UserInput userInput);
        CloseButtonAction CloseButton();
    }
}
