/*
 * Cancel has ordinal 0, so an unassigned response reads as Cancel.
 */
namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public enum MessageResponse
    {
        Cancel,
        MoreInfo,
        No,
        OK,
        Skip,
        Retry,
        Yes
    }
}
