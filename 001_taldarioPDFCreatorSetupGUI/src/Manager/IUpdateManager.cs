using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Manager
{
    /// <summary>
    /// A true result means the caller should restart; the token ends the check early.
    /// </summary>
    public interface IUpdateManager
    {
        /// <summary>
        /// This method should check for updates and maybe install the update
        /// </summary>
        /// <param name="cancellationToken">Cts to classify early exit</param>
        /// <returns>Returns <see langword="true"/> if the app should restart and <see langword="false"/> if not</returns>
        Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken);
    }
}
