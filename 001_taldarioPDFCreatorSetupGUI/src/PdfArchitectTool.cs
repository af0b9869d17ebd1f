/*
 * Handles the PDF Architect side of the setup. The bundled installer's product major version, read
 * once, gives the display name PDF Architect N. That name is searched for among the HKLM uninstall
 * entries to decide whether this version is installed, and it also names the HKLM SOFTWARE key
 * under which the campaign link values are written. CopyAndInstallInBackground copies the bundled
 * installer into a PDF Architect folder below the chosen install directory and starts it with
 * quiet arguments.
 */
using Microsoft.Win32;
using NLog;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class PdfArchitectTool : IPdfArchitectTool
    {
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        private readonly IProcessStarter _processStarter;
        private readonly string _architectExeName = "architect.exe";
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// -1 means not read yet; PdfArchitectMajorVersion replaces it with the version or, on
        /// failure, with 0.
        /// </summary>
        private int _pdfArchitectMajorVersion = -1;

        public PdfArchitectTool(IRuntimeFileLocationProvider runtimeFileLocationProvider, IProcessStarter processStarter)
        {
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
            _processStarter = processStarter;
        }

        public bool LatestVersionIsInstalled()
        {
            // True only if a matching uninstall entry exists and architect.exe is present in its
            // InstallLocation.
            return DoGetInstallationPath() != null;
        }  

        /// <summary>
        /// E.g. a bundled major version of 9 gives PDF Architect 9; a failed version read gives PDF
        /// Architect 0.
        /// </summary>
        private string MsiDisplayName => $"PDF Architect {PdfArchitectMajorVersion}";

        public void CopyAndInstallInBackground(UserInput userInput)
        {
            try
            {
                string argsPdfArchitect =
                    "/quiet /run_application=0 /default_application=0 /desktop_shortcut=1 /enable_automatic_updates=yes /win_explorer_integration";

                // A failing copy or process start is swallowed by the empty catch below, so setup
                // continues without PDF Architect and no error is logged.
                string pdfArchitectInstallerPath = CopyInstallerToInstallDir(userInput);

                _logger.Info("Installing PDF Architect: " + pdfArchitectInstallerPath + " " + argsPdfArchitect);

                _processStarter.StartWithSameElevation(new ProcessStartInfo(pdfArchitectInstallerPath, argsPdfArchitect));
            }
            catch
            {
            }
        }

        public string CopyInstallerToInstallDir(UserInput userInput)
        {
            string pdfArchitectInstallerPath = _runtimeFileLocationProvider.ArchitectInstallerPath;
            string pdfArchitectInstallDir = PathSafe.Combine(userInput.InstallDirectory, "PDF Architect");
            // CreateDirectory does nothing if the folder already exists, and File.Copy overwrites
            // an earlier architect-setup.exe; exceptions here reach the caller.
            Directory.CreateDirectory(pdfArchitectInstallDir);
            string destinationInstallerPath = PathSafe.Combine(pdfArchitectInstallDir, "architect-setup.exe");

            _logger.Info("Copying PDF Architect installer to " + destinationInstallerPath);
            File.Copy(pdfArchitectInstallerPath, destinationInstallerPath, true);
            return destinationInstallerPath;
        }

        private void SetRegValue(string subKey, string name, string value)
        {
            // Blank values are skipped, leaving any existing registry value unchanged.
            if (string.IsNullOrWhiteSpace(value))
                return;
            var regKey = $@"HKEY_LOCAL_MACHINE\{subKey}";

            // Registry.SetValue creates the key if it is missing.
            Registry.SetValue(regKey, name, value);
        }

        private void EnsureKeyExists(RegistryKey baseKey, string subkey)
        {
            try
            {
                // A failure here is ignored and left to the SetValue calls that follow.
                baseKey.CreateSubKey(subkey);
            }
            catch
            {
            }
        }

        private string GetParamsString(string campaign, string key1, string key2)
        {
            // E.g. campaign c1, key1 k and a blank key2 give cmp=c1&key1=k. All blank gives an
            // empty string, which SetRegValue then skips.
            var paramList = new List<string>();

            if (!string.IsNullOrWhiteSpace(campaign))
                paramList.Add("cmp=" + campaign);

            if (!string.IsNullOrWhiteSpace(key1))
                paramList.Add("key1=" + key1);

            if (!string.IsNullOrWhiteSpace(key2))
                paramList.Add("key2=" + key2);

            return string.Join("&", paramList);
        }

        public void SetCmpValues(PdfArchitectParameters parameters)
        {
            try
            {
                // E.g. with major version 9 the values go under HKLM SOFTWARE\PDF Architect
                // 9\Links.
                string linkKey = @"SOFTWARE\" + MsiDisplayName + @"\Links";
                EnsureKeyExists(Registry.LocalMachine, linkKey);
                SetRegValue(linkKey, "cmp", parameters.Campaign);
                SetRegValue(linkKey, "key1", parameters.Key1);
                SetRegValue(linkKey, "key2", parameters.Key2);
                SetRegValue(linkKey, "params", GetParamsString(parameters.Campaign, parameters.Key1, parameters.Key2));
            }
            catch (NullReferenceException ex)
            {
                // Only NullReferenceException is caught and logged; other failures, such as denied
                // registry access, propagate to the caller.
                _logger.Error(ex, "Error while writing PDF Architect link parameters!");
            }
        }

        public int PdfArchitectMajorVersion
        {
            get
            {
                // Read once and cached; a failure caches 0, so the file is not read again.
                if (_pdfArchitectMajorVersion == -1)
                {
                    try
                    {
                        // The major version comes from the bundled architect_setup.exe beside the setup.
                        var versionInfo = FileVersionInfo.GetVersionInfo(_runtimeFileLocationProvider.ArchitectInstallerPath);
                        _pdfArchitectMajorVersion = versionInfo.ProductMajorPart;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, "Error while getting PDF Architect setup product version!");
                        _pdfArchitectMajorVersion = 0;
                    }
                }
                return _pdfArchitectMajorVersion;
            }
        }

        private string DoGetInstallationPath()
        {
            try
            {
                // An IOException during the search counts as not installed.
                string installPath = TryFindInstallationPath(MsiDisplayName, _architectExeName);
                if (installPath != null)
                    return installPath;
            }
            catch (IOException)
            {
            }

            return null;
        }

        private string TryFindInstallationPath(string msiDisplayName, string applicationExeName)
        {
            string subKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            // Opens the Uninstall key in the default registry view of HKLM and walks its subkeys
            // in the order the registry returns them.
            using (RegistryKey uninstallKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(subKey))
            {
                foreach (var programSubkeyName in uninstallKey.GetSubKeyNames())
                {
                    try
                    {
                        using (RegistryKey appInfoKey = uninstallKey.OpenSubKey(programSubkeyName))
                        {
                            var dispName = appInfoKey?.GetValue("DisplayName");
                            if (dispName == null)
                                continue;

                            var displayName = dispName.ToString();

                            // The display name must start with the expected name, ignoring case,
                            // and must not contain Enterprise. The publisher must contain
                            // taldario, and InstallLocation must be set. The two Contains checks
                            // are case-sensitive.
                            if (displayName.StartsWith(msiDisplayName, StringComparison.OrdinalIgnoreCase)
                                && !displayName.Contains("Enterprise")
                                && appInfoKey.GetValue("Publisher")?.ToString().Contains("taldario") == true
                                && appInfoKey.GetValue("InstallLocation") != null)
                            {
                                string applicationPath = Path.Combine(appInfoKey.GetValue("InstallLocation").ToString(), applicationExeName);
                                // The first matching entry decides: if the executable is missing
                                // there, null is returned without checking later entries.
                                return File.Exists(applicationPath) ? applicationPath : null;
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

            return null;
        }
    }
}
