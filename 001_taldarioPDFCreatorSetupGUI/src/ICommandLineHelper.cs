using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Modifies the UserInput based on commandline arguments
    /// </summary>
    public interface ICommandLineHelper
    {
        /// <summary>
        ///     Apply commandline arguments to the UserInput
        /// </summary>
        /// <param name="userInput"></param>
        /// <param name="commandlineArgs">Commandline args, use null or new string[] {} for default behavior</param>
        void Evaluate(UserInput userInput, string[] commandlineArgs);
    }
}
