/*
 * Lists the two activation modes, online and offline.
 */
namespace taldario.PDFCreator.Setup.Shared
{
    public enum ActivationMethod
    {
        Online,
        Offline
    }
}
