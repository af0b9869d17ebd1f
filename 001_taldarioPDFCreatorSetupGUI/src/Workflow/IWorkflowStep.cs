/*
 * Describes one setup wizard step: its id, view model and window content, whether it applies to
 * the given user input, its close-button behavior and its asynchronous execution.
 */
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowStep
    {
        WorkflowStep StepId { get; }
        IWorkflowViewModel ViewModel { get; }
        UserControl WindowContent { get; }

        bool IsStepRequired(UserInput userInput);

        CloseButtonAction CloseButtonAction { get; }

        Task ExecuteStep(UserInput userInput);
    }
}
