/*
 * Installs or updates printers when required, given the install directory and the missing printer
 * names, and adds a single printer through a helper executable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface IPrinterInstaller
    {
        Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters);

        /// <summary>
        /// The awaited bool is the outcome of adding this one printer.
        /// </summary>
        Task<bool> AddPrinter(string printerHelperExe, string printerName);
    }
}
