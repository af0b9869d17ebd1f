/*
 * Converts a UserInput into a single string of setup arguments.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupParamsHelper
    {
        string GetSetupArgs(UserInput userInput);
    }
}
