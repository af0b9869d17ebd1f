/*
 * User input helper that leaves input unchanged and returns a newly constructed UserInput as the
 * default.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeUserInputHelper : IUserInputHelper
    {
        public void ApplyRestrictions(UserInput userInput)
        {
        }

        public UserInput GenerateDefaultUserInput()
        {
            return new UserInput();
        }
    }
}
