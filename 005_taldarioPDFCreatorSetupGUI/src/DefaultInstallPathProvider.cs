/*
 * Suggests an install directory: the ApplicationPath that an earlier install recorded under the
 * edition's registry key, or else the edition folder under the Program Files directory, with a
 * fixed C: path used if anything throws.
 */
using Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared;
using System;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class DefaultInstallPathProvider : IDefaultInstallPathProvider
    {
        private readonly IEditionProperties _editionProperties;

        public DefaultInstallPathProvider(IEditionProperties editionProperties)
        {
            _editionProperties = editionProperties;
        }

        public string GetPath()
        {
            try
            {
                using var programKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\taldario\" + _editionProperties.InstallFolderName + @"\Program");
                // A missing key or value yields null, and an empty value is treated the same way,
                // so both lead to the Program Files fallback.
                var installedDir = programKey?.GetValue("ApplicationPath")?.ToString();

                return !string.IsNullOrEmpty(installedDir)
                    ? installedDir
                    : PathSafe.Combine(
                        Environment.GetEnvironmentVariable("PROGRAMFILES"),
                        _editionProperties.InstallFolderName
                    );
            }
            catch (Exception)
            {
                // An exception from the registry lookup or the path code ends here instead of
                // reaching the caller.
                return @"C:\Program Files\" + _editionProperties.InstallFolderName;
            }
        }
    }
}
