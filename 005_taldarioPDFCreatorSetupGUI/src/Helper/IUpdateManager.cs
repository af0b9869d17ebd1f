/*
 * Checks for an update and may install it; the awaited bool is the result, and the token allows
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IUpdateManager
    {
        Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken);
    }
}
