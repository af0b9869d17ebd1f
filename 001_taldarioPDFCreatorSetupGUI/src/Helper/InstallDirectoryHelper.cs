using NLog;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.IO;
using System;
using System.IO;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// The install directory always ends with the edition's install folder name, the same name
    /// DefaultInstallPathProvider puts below the program files folder.
    /// </summary>
    public class InstallDirectoryHelper : IInstallDirectoryHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDirectory _directory;
        private readonly IEditionProperties _editionProperties;

        public InstallDirectoryHelper(IDirectory directory, IEditionProperties editionProperties)
        {
            _directory = directory;
            _editionProperties = editionProperties;
        }

        /// <summary>
        /// Example: "D:\Tools" gives "D:\Tools\PDFCreator", "D:\Tools\PDFCreator\" gives
        /// "D:\Tools\PDFCreator". A directory that cannot be created is still returned, so
        /// CheckAccess reports it before the install starts.
        /// </summary>
        public string EnsurePDFCreatorFolder(string dir)
        {
            var path = Path.TrimEndingDirectorySeparator(dir);
            if (!string.Equals(Path.GetFileName(path), _editionProperties.InstallFolderName, StringComparison.OrdinalIgnoreCase))
                path = PathSafe.Combine(path, _editionProperties.InstallFolderName);

            try
            {
                _directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Could not create the install directory " + path);
            }

            return path;
        }

        /// <summary>
        /// Creates and removes a test folder in the directory, which also creates a missing
        /// directory.
        /// </summary>
        public bool CheckAccess(string installDirectory)
        {
            var testDirectory = PathSafe.Combine(installDirectory, Guid.NewGuid().ToString("N"));
            try
            {
                _directory.CreateDirectory(testDirectory);
                _directory.Delete(testDirectory);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "No write access to the install directory " + installDirectory);
                return false;
            }
        }
    }
}
