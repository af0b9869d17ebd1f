using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IMachineInfoHelper
    {
        /// <summary>
        /// The highest installed PDF Architect version, or null when none is installed.
        /// </summary>
        Version GetInstalledPdfArchitectVersion();

        string GetWindowsVersionString();

        string GetInstalledDotNetSoftwareFrameworks();

        string GetMachineId();
    }
}
