/*
 * Terminal server kinds that TerminalServerDetection tells apart; zero means none.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public enum TerminalServerMode
    {
        NoTerminalServer = 0,
        TerminalServer = 1,
        EnterpriseMultiSession = 2
    }
}
