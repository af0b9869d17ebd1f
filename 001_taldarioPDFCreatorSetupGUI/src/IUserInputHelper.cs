using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Provides access to restrictions and defaults applied to a <see cref="UserInput"/>
    /// </summary>
    public interface IUserInputHelper
    {
        /// <summary>
        ///     Applies set restrictions in the userInput
        /// </summary>
        void ApplyRestrictions(UserInput userInput);

        /// <summary>
        ///     Generates a userInput object with default values
        /// </summary>
        /// <returns>UserInput with default values</returns>
        UserInput GenerateDefaultUserInput();
    }
}
