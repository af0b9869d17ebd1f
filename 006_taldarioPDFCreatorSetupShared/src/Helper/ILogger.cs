/*
 * Defines a one-method contract that takes a text message to log.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ILogger
    {
        void Log(string message);
    }
}
