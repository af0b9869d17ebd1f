/*
 * Exposes the current SetupStatus through a single read-only property.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface ISetupStatusProvider
    {
        SetupStatus Status { get; }
    }
}
