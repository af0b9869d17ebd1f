using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Performs checks against the system state if an install is possible or not and
    ///     updates the UserInput restrictions.
    /// </summary>
    public interface IInstallCheckRunner
    {
        /// <summary>
        ///     Runs the install checks and sets the specific restrictions in <see cref="UserInput" />
        /// </summary>
        void Run(UserInput userInput);

        /// <summary>
        ///     Initializes the cached data. Must be called before Run()
        /// </summary>
        void InitializeInstallCheckData();
    }
}
