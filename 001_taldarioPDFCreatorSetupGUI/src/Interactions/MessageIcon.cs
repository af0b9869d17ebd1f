/*
 * Icon kinds for user messages: warning, error, question or info.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageIcon
    {
        Warning,
        Error,
        Question,
        Info
    }
}
