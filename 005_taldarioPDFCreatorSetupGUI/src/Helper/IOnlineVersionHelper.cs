/*
 * Loads the online PDFCreator version asynchronously and returns it as an
 * IPdfCreatorOnlineVersion.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IOnlineVersionHelper
    {
        Task<IPdfCreatorOnlineVersion> LoadOnlineVersionAsync();
    }
}
