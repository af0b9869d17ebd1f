/*
 * Exposes the current setup status through a read-only property.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface ISetupStatusProvider
    {
        SetupStatus Status { get; }
    }
}
