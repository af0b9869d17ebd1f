/*
 * Only ExitReason.Success counts as success; every other reason returns false.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public static class ExitReasonExtension
    {
        public static bool IsSuccess(this ExitReason exitReason)
        {
            return exitReason == ExitReason.Success;
        }
    }
}
