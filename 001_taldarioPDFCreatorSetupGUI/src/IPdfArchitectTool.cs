using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Provides methods related to the installation state of PDFArchitect
    /// </summary>
    public interface IPdfArchitectTool
    {
        /// <summary>
        /// Exposed as a plain number so callers can compare major versions without parsing a
        /// version string.
        /// </summary>
        int PdfArchitectMajorVersion { get; }

        /// <summary>
        ///     Check if the latest Version of PDFArchitect is installed
        /// </summary>
        /// <returns>true if latest version is installed, false otherwise</returns>
        bool LatestVersionIsInstalled();

        /// <summary>
        ///     Copies and installs the ArchitectInstaller.exe in the background.
        ///     Will default to taldario path, if install path is null
        ///     Will skip installation when LatestVersionIsInstalled returns true
        /// </summary>
        void CopyAndInstallInBackground(UserInput userInput);

        /// <summary>
        ///     Copies the ArchitectInstaller directory to the install dir as subdirectory.
        /// </summary>
        /// <returns>Path to the copied directory</returns>
        string CopyInstallerToInstallDir(UserInput userInput);

        /// <summary>
        /// Takes its values from a PdfArchitectParameters object.
        /// </summary>
        void SetCmpValues(PdfArchitectParameters parameters);
    }
}
