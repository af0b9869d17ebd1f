using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    /// <summary>
    /// A false result from InstallOrUpdatePrinterIfRequired can mean either an up-to-date printer
    /// or a failed install.
    /// </summary>
    public interface IPrinterInstaller
    {
        /// <summary>
        ///     Install or update the printer(s) if they are missing or have insufficient driver version
        /// </summary>
        /// <param name="installDir"></param>
        /// <param name="missingPrinters"></param>
        /// <returns>True if the printer was updated, false if it was already up-to date or installation failed</returns>
        Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters);

        Task<bool> AddPrinter(string printerHelperExe, string printerName);
    }
}
