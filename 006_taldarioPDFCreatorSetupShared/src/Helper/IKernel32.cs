/*
 * Abstraction answering whether this computer belongs to a domain.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IKernel32
    {
        bool ComputerIsPartOfDomain();
    }
}
