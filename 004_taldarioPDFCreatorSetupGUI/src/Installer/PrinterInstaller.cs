/*
 * Installs, updates or repairs the virtual printer by running an external helper executable with
 * command-style arguments and turning its exit code into a bool. InstallOrUpdatePrinterIfRequired
 * is the main path. It copies the helper into the install directory, then updates or installs
 * depending on whether printers already exist. On failure it falls back to a repair, and it then
 * adds any missing printers by name. Every helper run goes through RunPrinterHelper, which appends
 * a temp log path, waits for the process on a pool thread and copies the helper's log into this
 * class's logger.
 */
using Microsoft.Win32;
using NLog;
using taldario.PDFCreator.Setup.Shared;
using System;
using System.Linq;
using SystemInterface.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using WixSharpHelpers;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class PrinterInstaller : IPrinterInstaller
    {
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        private readonly IEditionProperties _editionProperties;
        private readonly IProcessStarter _processStarter;
        private readonly IPrinterHelper _printerHelper;
        private readonly IFile _file;
        private readonly IPath _path;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PrinterInstaller(IRuntimeFileLocationProvider runtimeFileLocationProvider, IEditionProperties editionProperties, IProcessStarter processStarter, IPrinterHelper printerHelper, IFile file, IPath path)
        {
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
            _editionProperties = editionProperties;
            _processStarter = processStarter;
            _printerHelper = printerHelper;
            _file = file;
            _path = path;
        }

        /// <summary>
        /// Quotes the whole argument, switch included, only when it contains a space, so -name=My
        /// Printer is passed inside one pair of quotes; arguments without spaces pass unchanged.
        /// </summary>
        private string EscapeArgument(string arg)
        {
            if (arg.Contains(" "))
                return "\"" + arg + "\"";

            return arg;
        }

        /// <summary>
        /// Returns a new array one element longer, with arg at the end; the array passed in is left
        /// unchanged.
        /// </summary>
        private string[] AddNewArg(string[] args, string arg)
        {
            var argsList = args.ToList();
            argsList.Add(arg);
            return argsList.ToArray();
        }

        private void WritePrinterHelperLogfileToLogger(string logFile)
        {
            var content = _file.ReadAllText(logFile);

            _logger.Info("----------------- PrinterHelper log start -----------------");
            _logger.Info(content);
            _logger.Info("----------------- PrinterHelper log end -----------------");
        }

        /// <summary>
        /// The blocking WaitForExit runs inside Task.Run so awaiting callers are not held up; the
        /// task yields true only for exit code 0.
        /// </summary>
        private async Task<bool> RunPrinterHelper(string printerHelperExe, string[] args)
        {
            return await Task.Run(() =>
            {
                var psi = new ProcessStartInfo(printerHelperExe);
                var tempLogFile = _path.GetTempFileName();

                // The log switch is always the last argument, after any switches the callers
                // added.
                args = AddNewArg(args, "-log=" + tempLogFile);

                psi.Arguments = string.Join(" ", args.Select(EscapeArgument));
                psi.WindowStyle = ProcessWindowStyle.Hidden;

                _logger.Info("Running PrinterHelper with arguments: {0}", psi.Arguments);
                var proc = _processStarter.StartWithSameElevation(psi);
                proc.WaitForExit();

                _logger.Info("PrinterHelper returned with exit code {0}", proc.ExitCode);

                // The helper's log is copied into this logger and then deleted only when the file
                // exists; otherwise the exit code alone decides the result.
                if (_file.Exists(tempLogFile))
                {
                    WritePrinterHelperLogfileToLogger(tempLogFile);
                    _file.Delete(tempLogFile);
                }

                return proc.ExitCode == 0;
            });
        }

        public async Task<bool> AddPrinter(string printerHelperExe, string printerName)
        {
            _logger.Info("Adding printer {0}", printerName);

            var args = new[] { "addprinter", "-name=" + printerName };
            return await RunPrinterHelper(printerHelperExe, args);
        }

        /// <summary>
        /// With server true the arguments become updateprinter, -portapplication=&lt;exe&gt;,
        /// -server, and the log switch is appended after them.
        /// </summary>
        private async Task<bool> RunUpdatePrinter(string printerHelperExe, string pdfCreatorExe, bool server)
        {
            _logger.Info("Updating printer");

            var args = new[] { "updateprinter", "-portapplication=" + pdfCreatorExe };

            if (server)
            {
                Array.Resize(ref args, args.Length + 1);
                args[args.Length - 1] = "-server";
            }

            return await RunPrinterHelper(printerHelperExe, args);
        }

        private async Task<bool> RunInstallPrinter(string printerHelperExe, string pdfCreatorExe, string printerName, bool server)
        {
            _logger.Info("Installing printer {0}", printerName);

            var args = new[] { "installprinter", "-name=" + printerName, "-portapplication=" + pdfCreatorExe };

            if (server)
            {
                // Server editions get both -server and -packageaware after the port application
                // switch; the repair run never receives either.
                Array.Resize(ref args, args.Length + 2);
                args[args.Length - 2] = "-server";
                args[args.Length - 1] = "-packageaware";
            }

            return await RunPrinterHelper(printerHelperExe, args);
        }

        private async Task<bool> RunRepairPrinter(string printerHelperExe, string pdfCreatorExe, string printerName)
        {
            _logger.Info("Repairing printer {0}", printerName);

            var args = new[] { "repairprinter", "-name=" + printerName, "-portapplication=" + pdfCreatorExe };

            return await RunPrinterHelper(printerHelperExe, args);
        }

        /// <summary>
        /// Returns true at once when the edition does not install printers and no printer is
        /// missing. Otherwise the result is that of the install or update, or of the repair if
        /// those fail. Results of adding missing printers are ignored. missingPrinters is
        /// enumerated once into a list so it can be both tested and looped over.
        /// </summary>
        public async Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters)
        {
            var missingPrinterList = missingPrinters.ToList();
            if (!_editionProperties.InstallPrinter && !missingPrinterList.Any())
                return true;

            var isServerEdition = _editionProperties.IsServerEdition;

            try
            {
                var sourcePrinterHelper = _runtimeFileLocationProvider.PrinterHelperPath;
                var printerHelperTarget = PathSafe.Combine(installDir, "PrinterHelper.exe");

                try
                {
                    _logger.Info("Copying PrinterHelper.exe to: {0}", printerHelperTarget);
                    // The helper is copied, overwriting any existing file, only when the edition
                    // installs printers; when only missing printers are to be added, the helper at
                    // the target path is run without copying.
                    if (_editionProperties.InstallPrinter)
                        _file.Copy(sourcePrinterHelper, printerHelperTarget, true);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error while copying PrinterHelper.exe");
                    return false;
                }

                var portApplicationExe = PathSafe.Combine(installDir, "PDFCreator-cli.exe");
                var printerName = "PDFCreator";

                bool printerResult;
                // Any existing printer reported by GetPdfCreatorPrinters selects an update of the
                // port application instead of a fresh install under the fixed printer name.
                if (_printerHelper.GetPdfCreatorPrinters().Any())
                {
                    _logger.Warn("Updating printers");
                    printerResult = await RunUpdatePrinter(printerHelperTarget, portApplicationExe, isServerEdition);
                }
                else
                {
                    _logger.Warn("Installing printers");
                    printerResult = await RunInstallPrinter(printerHelperTarget, portApplicationExe, printerName, isServerEdition);
                }

                // A failed install or update falls back to a repair, whose result then counts.
                if (!printerResult)
                {
                    _logger.Warn("Installing printers failed, trying to repair the printers");
                    //repair
                    printerResult = await RunRepairPrinter(printerHelperTarget, portApplicationExe, printerName);
                }

                if (missingPrinterList.Any())
                {
                    _logger.Warn("Add missing printers");
                    foreach (var otherPrinter in missingPrinterList)
                    {
                        // Each missing name gets its own addprinter run; a failure here is not
                        // checked and does not change the returned result.
                        await RunPrinterHelper(printerHelperTarget, new string[] { "addprinter", "-name=" + otherPrinter });
                    }
                }

                return printerResult;
            }
            catch (Exception ex)
            {
                // Any exception from the printer steps is logged and yields false instead of propagating.
                _logger.Error(ex, "Error while installing the printers");
                return false;
            }
        }
    }
}
