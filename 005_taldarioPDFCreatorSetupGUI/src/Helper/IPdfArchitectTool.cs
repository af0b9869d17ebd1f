/*
 * Checks whether the latest version is installed, downloads an installer from string parameters,
 * validates the downloaded file by name, and then copies or installs it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPdfArchitectTool
    {
        bool LatestVersionIsInstalled();

        /// <summary>
        /// The awaited string is the result of the download, and DownloadedFileIsValid takes a file
        /// name.
        /// </summary>
        Task<string> Download(IReadOnlyDictionary<string, string> parameters);

        bool DownloadedFileIsValid(string fileName);

        void CopyAndInstallInBackground(string installDirectory, string tempInstallerFilePath);

        string CopyInstallerToInstallDir(string installDirectory, string tempInstallerFilePath);

        void InstallInBackground(string tempInstallerFilePath);
    }
}
