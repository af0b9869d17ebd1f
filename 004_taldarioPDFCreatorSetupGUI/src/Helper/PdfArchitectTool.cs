/*
 * Downloads, copies and silently launches the installer of the PDF editor that the edition
 * properties select, and checks whether that editor's fixed major version is installed. The
 * constructor sets the editor name, major version and executable for PdfEditor.Soda or for any
 * other value. MsiDisplayName, built from those values, drives both the uninstall-registry search
 * and the registry Links subkey. Download writes to a fixed temp file and updates Progress, after
 * which InstallInBackground runs that file, or CopyAndInstallInBackground first copies it under
 * the install directory. The install methods swallow every exception, while Download rethrows a
 * WebException after deleting the file.
 */
using NLog;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class PdfArchitectTool : IPdfEditorTool
    {
        private readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        private readonly IProcessStarter _processStarter;
        private IDownloader _downloader;
        private IPath _path;
        private IFile _file;
        /// <summary>
        /// Written by the downloader's progress callback and read through Progress. Nothing here
        /// resets it between downloads.
        /// </summary>
        private int _progress;
        private IEditionProperties _editionProperties;
        private PdfEditorDownloadProperties _pdfEditorDownloadProperties;
        private string PdfEditorName { get; }
        private string MsiDisplayName { get; }
        private string ProgramExeName { get; }

        private int MajorVersion { get; }

        public int Progress
        {
            get => _progress;
            set => _progress = value;
        }

        public PdfArchitectTool(IRuntimeFileLocationProvider runtimeFileLocationProvider, IProcessStarter processStarter, IEditionProperties editionProperties, IPath path, IFile file, IDownloader downloader, PdfEditorDownloadProperties pdfEditorDownloadProperties)
        {
            _pdfEditorDownloadProperties = pdfEditorDownloadProperties;
            _editionProperties = editionProperties;
            _file = file;
            _path = path;
            _downloader = downloader;
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
            _processStarter = processStarter;

            // Any editor value other than PdfEditor.Soda falls back to the Architect description,
            // version 9 and architect.exe.
            if (_editionProperties.PdfEditor == PdfEditor.Soda)
            {
                PdfEditorName = PdfEditor.Soda.GetDescription();
                MajorVersion = 14;
                ProgramExeName = "soda.exe";
            }
            else
            {
                PdfEditorName = PdfEditor.Architect.GetDescription();
                MajorVersion = 9;
                ProgramExeName = "architect.exe";
            }

            // For a description "Foo" and version 9 this gives "Foo 9", which is then matched as a
            // prefix of uninstall DisplayName values.
            MsiDisplayName = PdfEditorName + " " + MajorVersion;
        }

        public bool LatestVersionIsInstalled()
        {
            // True only when a matching uninstall entry exists and its executable is on disk.
            // IOExceptions from the registry count as not installed.
            return DoGetInstallationPath() != null;
        }

        public bool DownloadedFileIsValid(string fileName)
        {
            // Checks size only: a file of 100,000 bytes or fewer is rejected. FileInfo.Length
            // throws FileNotFoundException when the file does not exist.
            return new FileInfo(fileName).Length > 100_000;
        }

        private string BuildUrl(IReadOnlyDictionary<string, string> webtoolsParameters)
        {
            var additionalParams = string.Join("&", _pdfEditorDownloadProperties.AdditionalParams);
            // Keys and values are joined without URL encoding, so {a=1, b=2} becomes "a=1&b=2" and
            // an empty dictionary gives an empty string.
            var webtoolsParametersString = string.Join("&", webtoolsParameters.Select(kv => kv.Key + "=" + kv.Value).ToArray());
            // The pieces are concatenated with no separators of their own, so PreConfigIdStr and
            // PreParamStr must supply any '?' or '&' between them. AdditionalParams entries must
            // already be key=value text.
            var url = _pdfEditorDownloadProperties.BaseUrl + _pdfEditorDownloadProperties.PreConfigIdStr + "configid=" + _pdfEditorDownloadProperties.ConfigId + _pdfEditorDownloadProperties.PreParamStr + additionalParams;
            if (!string.IsNullOrEmpty(webtoolsParametersString))
                url += "&" + webtoolsParametersString;

            return url;
        }

        private string GetTempSetupFilename()
        {
            var tempSetupFilename = "pdfArchitect.exe";
            if (_editionProperties.PdfEditor == PdfEditor.Soda)
                tempSetupFilename = "sodaPdfInstaller.exe";

            // Because the file name is fixed, each download reuses the same path in the temp
            // folder, and Download deletes the old file first.
            return _path.Combine(_path.GetTempPath(), tempSetupFilename);
        }

        public async Task<string> Download(IReadOnlyDictionary<string, string> webtoolsParameters)
        {
            _logger.Info("Starting download");
            var tempSetupFullFilename = GetTempSetupFilename();
            _file.Delete(tempSetupFullFilename);

            _logger.Info("Download filename is {0}", tempSetupFullFilename);

            try
            {
                // This token source is never cancelled, so the download runs until it completes or
                // fails.
                var tokenSource = new System.Threading.CancellationTokenSource();
                var url = BuildUrl(webtoolsParameters);

                await _downloader.DownloadFileAsync(url, tempSetupFullFilename, tokenSource.Token, progress => { Progress = progress; });
                _logger.Info("Download completed");
            }
            catch (WebException webEx)
            {
                _logger.Warn(webEx, "Error while downloading file");
                // Only a WebException triggers this cleanup. Other exceptions propagate and leave
                // any partial file in place.
                TryDeleteTempFile(tempSetupFullFilename);
                throw;
            }

            return tempSetupFullFilename;
        }

        public void InstallInBackground(string tempInstallerFilePath)
        {
            try
            {
                // Same arguments as in CopyAndInstallInBackground: quiet mode, no launch after
                // install, not the default application, a desktop shortcut, automatic updates and
                // Explorer integration.
                var arguments = "/quiet " +
                       "/run_application=0 " +
                       "/default_application=0 " +
                       "/desktop_shortcut=1 " +
                       "/enable_automatic_updates=yes " +
                       "/win_explorer_integration";

                _logger.Info("Installing " + PdfEditorName + ": " + tempInstallerFilePath + " " + arguments);
                // Starts the installer without waiting for it. Its exit status is not checked, and
                // any exception, such as one for a missing file, is swallowed.
                _processStarter.StartWithSameElevation(new ProcessStartInfo(tempInstallerFilePath, arguments));
            }
            catch
            {
                // ignored
            }
        }

        public void CopyAndInstallInBackground(string installDirectory, string tempInstallerFilePath)
        {
            try
            {
                var arguments = "/quiet " +
                       "/run_application=0 " +
                       "/default_application=0 " +
                       "/desktop_shortcut=1 " +
                       "/enable_automatic_updates=yes " +
                       "/win_explorer_integration";

                // The copy runs inside the try block, so a failed copy also ends silently and
                // nothing is started.
                string finalPath = CopyInstallerToInstallDir(installDirectory, tempInstallerFilePath);

                _logger.Info("Installing " + PdfEditorName + ": " + finalPath + " " + arguments);
                _processStarter.StartWithSameElevation(new ProcessStartInfo(finalPath, arguments));
            }
            catch
            {
                // ignored
            }
        }

        public string CopyInstallerToInstallDir(string installDirectory, string tempInstallerFilePath)
        {
            var sourcePath = _runtimeFileLocationProvider.ArchitectInstallerPath;
            // The target is <installDirectory>\<PdfEditorName>\architect-setup.exe, and this file
            // name is used for both editors. Directory.CreateDirectory does nothing if the folder
            // already exists.
            var targetDirectory = SystemInterface.IO.PathSafe.Combine(installDirectory, PdfEditorName);
            Directory.CreateDirectory(targetDirectory);
            var targetPath = SystemInterface.IO.PathSafe.Combine(targetDirectory, "architect-setup.exe");

            _logger.Info("Copying " + PdfEditorName + " installer to " + targetPath);
            // Overwrites any earlier copy at the target path.
            File.Copy(tempInstallerFilePath, targetPath, true);

            return targetPath;
        }

        private void SetRegValue(string subKey, string name, string value)
        {
            // Null or blank values are skipped, so no empty values are written. Registry.SetValue
            // creates the HKEY_LOCAL_MACHINE key if it does not exist.
            if (string.IsNullOrWhiteSpace(value))
                return;

            Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + subKey, name, value);
        }

        private void EnsureKeyExists(RegistryKey baseKey, string subkey)
        {
            try
            {
                // CreateSubKey opens the key if it already exists, so repeated calls are harmless.
                // Failures such as missing rights are ignored.
                baseKey.CreateSubKey(subkey);
            }
            catch
            { // ignored
            }
        }

        /// <summary>
        /// Joins the non-blank parts in a fixed order. For example, campaign X, a blank key1 and
        /// key2 Y give "cmp=X&amp;key2=Y", and all-blank input gives an empty string.
        /// </summary>
        private string GetParamsString(string campaign, string key1, string key2, string pdfArchitectAdditionalRegParams)
        {
            var parameters = new List<string>();

            if (!string.IsNullOrWhiteSpace(campaign))
                parameters.Add("cmp=" + campaign);

            if (!string.IsNullOrWhiteSpace(key1))
                parameters.Add("key1=" + key1);

            if (!string.IsNullOrWhiteSpace(key2))
                parameters.Add("key2=" + key2);

            if (!string.IsNullOrWhiteSpace(pdfArchitectAdditionalRegParams))
                parameters.Add(pdfArchitectAdditionalRegParams);

            return string.Join("&", parameters);
        }

        private string GetSubKey()
        {
            // With MsiDisplayName "Foo 9" this gives SOFTWARE\Foo 9\Links, which SetRegValue
            // places under HKEY_LOCAL_MACHINE.
            return @"SOFTWARE\" + MsiDisplayName + @"\Links";
        }

        private void SetPDFArchitectAdditionalRegParams(string pdfArchitectAdditionalRegParams)
        {
            var subKey = GetSubKey();

            // "a=1&&b=2" splits into the pairs a=1 and b=2, because RemoveEmptyEntries drops the
            // empty segment. Each pair is then written as a string value under the Links subkey.
            var pairs = pdfArchitectAdditionalRegParams.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var pair in pairs)
            {
                var keyValue = pair.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                SetRegValue(subKey, keyValue[ 0 ], keyValue[ 1 ]);
            }
        }

        private string DoGetInstallationPath()
        {
            try
            {
                var path = TryFindInstallationPath(MsiDisplayName, ProgramExeName);
                if (path != null)
                {
                    return path;
                }
            }
            catch (IOException)
            {
            }

            return null;
        }

        /// <summary>
        /// Scans the uninstall entries under HKEY_LOCAL_MACHINE in the default registry view, in
        /// the order the registry lists them. It looks for a DisplayName that starts with
        /// msiDisplayName, ignoring case, that does not contain "Enterprise", and whose Publisher
        /// contains one of two fixed substrings.
        /// </summary>
        private string TryFindInstallationPath(string msiDisplayName, string applicationExeName)
        {
            var subKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            using (var uninstallKey = localMachine.OpenSubKey(subKey))
            {
                foreach (var subkeyName in uninstallKey.GetSubKeyNames())
                {
                    try
                    {
                        using (var productKey = uninstallKey.OpenSubKey(subkeyName))
                        {
                            if (productKey?.GetValue(@"DisplayName") == null)
                            {
                                continue;
                            }

                            var displayName = productKey.GetValue(@"DisplayName").ToString();
                            if (displayName.StartsWith(msiDisplayName, StringComparison.OrdinalIgnoreCase) && !displayName.Contains(@"Enterprise"))
                            {
                                if (productKey.GetValue(@"Publisher")?.ToString().Contains(@"taldario") == true ||
                                    productKey.GetValue(@"Publisher")?.ToString().Contains(@"Avanquest") == true)
                                {
                                    // The first qualifying entry that has an InstallLocation ends
                                    // the search. It returns the executable path if that file
                                    // exists, otherwise null, and later entries are not checked.
                                    if (productKey.GetValue(@"InstallLocation") != null)
                                    {
                                        var architectInstallFolder = productKey.GetValue(@"InstallLocation").ToString();
                                        var architectApplication = _path.Combine(architectInstallFolder, applicationExeName);

                                        if (File.Exists(architectApplication))
                                        {
                                            return architectApplication;
                                        }

                                        return null;
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // An entry that cannot be read is skipped.
                        continue;
                    }
                }
            }

            // No qualifying entry with an InstallLocation was found.
            return null;
        }

        private void TryDeleteTempFile(string path)
        {
            // Used only after a failed download. A file that cannot be deleted is logged and left
            // behind.
            try
            {
                _logger.Warn("Deleting temporary file {0}", path);
                _file.Delete(path);
            }
            catch
            {
                _logger.Warn("Could not delete temporary file {0}", path);
                // swallow and just leave file because it is a temp file
            }
        }
    }
}
