/*
 * Runs the installer from a UserInput without any user interaction and returns the ExitReason
 * asynchronously.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IVerySilentInstaller
    {
        Task<ExitReason> Run(UserInput userInput);
        
    }
}
