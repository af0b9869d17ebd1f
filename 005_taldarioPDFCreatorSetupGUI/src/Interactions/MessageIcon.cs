/*
 * Has four icon kinds; Warning is 0, so an unset value means Warning.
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
