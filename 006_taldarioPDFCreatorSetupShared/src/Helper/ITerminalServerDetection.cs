/*
 * Reports whether and how the machine runs as a terminal server.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ITerminalServerDetection
    {
        bool IsTerminalServer();

        TerminalServerMode GetTerminalServerMode();
    }
}
