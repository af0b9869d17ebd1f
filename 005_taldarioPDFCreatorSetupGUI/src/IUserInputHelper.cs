using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Creates a default UserInput and applies restrictions to an existing UserInput in place.
    /// </summary>
    public interface IUserInputHelper
    {
        void ApplyRestrictions(UserInput userInput);

        UserInput GenerateDefaultUserInput();
    }
}
