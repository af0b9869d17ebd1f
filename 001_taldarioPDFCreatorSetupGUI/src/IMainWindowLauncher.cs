/*
 * Shows the main window for the given user input and returns an exit reason.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IMainWindowLauncher
    {
        ExitReason LaunchMainWindow(UserInput userInput);
    }
}
