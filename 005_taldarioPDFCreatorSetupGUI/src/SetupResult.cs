/*
 * Orders outcomes from Unknown (0) to Success (3), and Unknown is the default.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public enum SetupResult
    {
        Unknown,
        Failed,
        SuccessWithProblems,
        Success
    }
}
