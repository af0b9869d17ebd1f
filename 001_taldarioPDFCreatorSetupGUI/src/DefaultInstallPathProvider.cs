/*
 * Returns the folder the edition is already installed in, read from the ApplicationPath value
 * under HKLM SOFTWARE\taldario\<InstallFolderName>\Program. Otherwise it returns the edition
 * folder below the PROGRAMFILES environment path.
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
                string subKey =  $@"SOFTWARE\taldario\{_editionProperties.InstallFolderName}\Program";
                using var programKey = Registry.LocalMachine.OpenSubKey(subKey);
                // A missing key or value leaves installedDir null, which falls through to the
                // default path just like an empty value.
                var installedDir = programKey?.GetValue("ApplicationPath")?.ToString();
                return string.IsNullOrEmpty(installedDir) ? PathSafe.Combine(Environment.GetEnvironmentVariable("PROGRAMFILES"), _editionProperties.InstallFolderName) : installedDir;
            }
            catch (Exception)
            {
                // Any exception, such as a registry access failure, yields this fixed path instead
                // of the registry or environment based one.
                return @"C:\Program Files\" + _editionProperties.InstallFolderName;
            }
        }
    }
}
