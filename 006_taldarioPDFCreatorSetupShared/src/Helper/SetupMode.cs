/*
 * How much the setup run interacts, from Interactive to VerySilent.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public enum SetupMode
    {
        Interactive = 0,
        Silent = 1,
        VerySilent = 2
    }
}
