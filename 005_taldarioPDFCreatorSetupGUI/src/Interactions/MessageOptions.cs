/*
 * Lists button sets for messages; MoreInfoCancel is 0 and is therefore the default.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageOptions
    {
        MoreInfoCancel,
        OK,
        OKCancel,
        RetryCancel,
        YesNoCancel,
        YesNo,
        YesCancel
    }
}
