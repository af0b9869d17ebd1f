using taldario.PDFCreator.Setup.GUI.Workflow;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Installs without any window; the returned ExitReason is used as the launcher's exit code.
    /// </summary>
    public interface IVerySilentInstaller
    {
        /// <summary>
        ///     Runs the installation in VerySilent mode
        /// </summary>
        /// <param name="userInput"></param>
        /// <returns>exit code of the launcher</returns>
        Task<ExitReason> Run(UserInput userInput);
    }
}
