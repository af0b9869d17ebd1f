/*
 * Gathers machine facts: the highest installed PDF Architect version, the OS version, the .NET
 * Framework 4 version and the machine GUID. The registry lookups return null or an empty string
 * off Windows, or when a key or value is missing, instead of failing. GetWindowsVersionString has
 * no Windows guard and reads the runtime's OS version on any system.
 */
using System;
using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Reads the machine facts from the Windows registry; elsewhere it has none to give.
    /// </summary>
    public class MachineInfoHelper : IMachineInfoHelper
    {
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public Version GetInstalledPdfArchitectVersion()
        {
            if (!OperatingSystem.IsWindows())
                return null;

            // Keeps the largest version across all matching uninstall entries. With 1.2 and 2.0
            // installed, the result is 2.0. It stays null when no version parses.
            Version highest = null;
            using (var uninstallKey = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                if (uninstallKey == null)
                    return null;

                foreach (var subKeyName in uninstallKey.GetSubKeyNames())
                {
                    using (var appKey = uninstallKey.OpenSubKey(subKeyName))
                    {
                        // A subkey that can't be opened, or one without a DisplayName, becomes an
                        // empty string. That string fails the prefix test, so the entry is
                        // skipped.
                        var displayName = appKey?.GetValue("DisplayName")?.ToString() ?? "";
                        if (!displayName.StartsWith("PDF Architect", StringComparison.OrdinalIgnoreCase))
                            continue;

                        // An entry with a missing or unparsable DisplayVersion is skipped rather
                        // than failing the scan.
                        if (Version.TryParse(appKey.GetValue("DisplayVersion")?.ToString(), out var version)
                            && (highest == null || version > highest))
                            highest = version;
                    }
                }
            }

            return highest;
        }

        public string GetWindowsVersionString()
        {
            return Environment.OSVersion.Version.ToString();
        }

        public string GetInstalledDotNetSoftwareFrameworks()
        {
            return ReadLocalMachineValue(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "Version");
        }

        public string GetMachineId()
        {
            return ReadLocalMachineValue(@"SOFTWARE\Microsoft\Cryptography", "MachineGuid");
        }

        /// <summary>
        /// Shared reader for single string values. It yields an empty string, never null, when the
        /// key or value is missing.
        /// </summary>
        private string ReadLocalMachineValue(string subKey, string name)
        {
            if (!OperatingSystem.IsWindows())
                return "";

            using (var key = Registry.LocalMachine.OpenSubKey(subKey))
            {
                return key?.GetValue(name)?.ToString() ?? "";
            }
        }
    }
}
