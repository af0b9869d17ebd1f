using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// EnsurePDFCreatorFolder creates missing directories, so calling it changes the file system
    /// before any install starts.
    /// </summary>
    public interface IInstallDirectoryHelper
    {
        /// <summary>
        ///     Makes sure the directory exists and contains a "taldario\PDFCreator" suffix
        ///     If the given directory does not exist, it is created.
        /// </summary>
        /// <param name="dir">path</param>
        /// <returns>
        ///     valid directory path ending with "taldario\PDFCreator"
        /// </returns>
        string EnsurePDFCreatorFolder(string dir);

        bool CheckAccess(string installDirectory);
    }
}
