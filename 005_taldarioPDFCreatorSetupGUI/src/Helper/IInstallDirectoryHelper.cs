/*
 * Takes a directory and returns an adjusted folder path, and separately checks whether an install
 * directory is accessible.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IInstallDirectoryHelper
    {
        string EnsurePDFCreatorFolder(string dir);
        bool CheckAccess(string installDirectory);
    }
}
