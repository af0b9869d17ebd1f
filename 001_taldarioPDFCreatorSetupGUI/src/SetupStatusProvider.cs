/*
 * Status always returns the same instance, created with the provider, so every reader sees the
 * same changes.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupStatusProvider : ISetupStatusProvider
    {
        public SetupStatus Status { get; } = new SetupStatus();
    }
}
