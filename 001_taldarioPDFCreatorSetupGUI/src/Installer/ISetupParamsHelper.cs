using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    /// <summary>
    ///     Provides logic for building the param string for the msi installer
    /// </summary>
    public interface ISetupParamsHelper
    {
        /// <summary>
        /// The result is the parameter string handed to the MSI installer.
        /// </summary>
        string GetSetupArgs(UserInput userInput);
    }
}
