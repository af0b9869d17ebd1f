/*
 * Installs, updates, repairs and adds printers by running a printer helper executable as a
 * separate process with the same elevation as the setup. Each operation builds a verb plus name or
 * port-application switches and goes through RunPrinterHelper. That method appends a temp log
 * path, quotes spaced arguments, waits on a worker thread for the process to exit and copies the
 * helper's log into NLog. InstallOrUpdatePrinterIfRequired is the main entry: it copies the helper
 * into the install directory, then updates existing printers or installs one, falls back to repair
 * and adds missing printers. It logs exceptions and returns false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.Diagnostics;
using SystemInterface.IO;
using WixSharpHelpers;
using ProcessStartInfo = System.Diagnostics.ProcessStartInfo;

namespace taldario.PDFCreator.Setup.GUI.Installer;

public class PrinterInstaller : IPrinterInstaller
{
    private readonly IEditionProperties _editionProperties;
    private readonly IFile _file;
    private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
    private readonly IPath _path;
    private readonly IPrinterHelper _printerHelper;
    private readonly IProcessStarter _processStarter;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public PrinterInstaller(IRuntimeFileLocationProvider runtimeFileLocationProvider,
        IEditionProperties editionProperties, IProcessStarter processStarter, IPrinterHelper printerHelper, IFile file,
        IPath path)
    {
        _runtimeFileLocationProvider = runtimeFileLocationProvider;
        _editionProperties = editionProperties;
        _processStarter = processStarter;
        _printerHelper = printerHelper;
        _file = file;
        _path = path;
    }

    /// <summary>
    ///     Surrounds an argument with additional quotes if it contains spaces
    /// </summary>
    /// <param name="arg">Command line argument</param>
    /// <returns>quoted argument if necessary</returns>
    private string EscapeArgument(string arg)
    {
        // Only spaces trigger quoting. For example -portapplication=C:\My Apps\cli.exe becomes one
        // quoted token, so the helper receives it as a single argument.
        if (arg.Contains(" "))
            return '\"' + arg + '\"';

        return arg;
    }

    /// <summary>
    /// Returns a new array with arg appended at the end; the array passed in is not modified.
    /// </summary>
    private string[] AddNewArg(string[] args, string arg)
    {
        var arguments = args.ToList();
        arguments.Add(arg);

        return arguments.ToArray();
    }

    /// <summary>
    /// Reads the whole helper log and writes it as one Info entry between start and end markers, so
    /// it stands out inside the setup log.
    /// </summary>
    private void WritePrinterHelperLogfileToLogger(string logFile)
    {
        var log = _file.ReadAllText(logFile);

        _logger.Info("----------------- PrinterHelper log start -----------------");

        _logger.Info(log);

        _logger.Info("----------------- PrinterHelper log end -----------------");
    }

    private async Task<bool> RunPrinterHelper(string printerHelperExe, string[] args)
    {
        // Process start and the blocking WaitForExit run on a thread-pool thread, so the awaiting
        // caller is not blocked while the helper works.
        return await Task.Run(() =>
        {
            var startInfo = new ProcessStartInfo(printerHelperExe);
            // A fresh temp file name per run keeps the logs of consecutive helper calls apart.
            var logfile = _path.GetTempFileName();

            args = AddNewArg(args, "-log=" + logfile); //to communicate reliably with the support, always use the logfile

            // Example: addprinter, -name=My Printer and -log=x become: addprinter "-name=My
            // Printer" -log=x.
            startInfo.Arguments = string.Join(" ", args.Select(EscapeArgument));
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            _logger.Info("Running PrinterHelper with arguments: {0}", startInfo.Arguments);
            var process = _processStarter.StartWithSameElevation(startInfo);

            // WaitForExit has no timeout here, so this task stays pending for as long as the
            // helper runs.
            process.WaitForExit();
            _logger.Info("PrinterHelper returned with exit code {0}", process.ExitCode);
            // The log is forwarded and then deleted only when the file exists; if it is missing,
            // nothing is logged from it.
            if (_file.Exists(logfile))
            {
                WritePrinterHelperLogfileToLogger(logfile);
                _file.Delete(logfile);
            }

            // Only exit code 0 counts as success; any other code yields false.
            return process.ExitCode == 0;
        });
    }

    /// <summary>
    /// Adds one printer with the given name; the result is true only when the helper exits with 0.
    /// Exceptions from starting the process are not caught here.
    /// </summary>
    public async Task<bool> AddPrinter(string printerHelperExe, string printerName)
    {
        _logger.Info("Adding printer {0}", printerName);

        var printerArgs = new[]
        {
            "addprinter",
            "-name=" + printerName
        };

        return await RunPrinterHelper(printerHelperExe, printerArgs);
    }

    private async Task<bool> RunUpdatePrinter(string printerHelperExe, string pdfCreatorExe)
    {
        _logger.Info("Updating printer");

        var printerArgs = new[]
        {
            "updateprinter",
            "-portapplication=" + pdfCreatorExe
        };

        return await RunPrinterHelper(printerHelperExe, printerArgs);
    }

    private async Task<bool> RunInstallPrinter(string printerHelperExe, string pdfCreatorExe, string printerName,
        bool server)
    {
        _logger.Info("Installing printer {0}", printerName);

        var printerArgs = new[]
        {
            "installprinter",
            "-name=" + printerName,
            "-portapplication=" + pdfCreatorExe
        };

        // For server editions two switches are appended, giving installprinter, -name=...,
        // -portapplication=..., -server, -packageaware in that order.
        if (server)
        {
            Array.Resize(ref printerArgs, printerArgs.Length + 2);
            printerArgs[printerArgs.Length - 1] = "-packageaware";
            printerArgs[printerArgs.Length - 2] = "-server";
        }

        return await RunPrinterHelper(printerHelperExe, printerArgs);
    }

    private async Task<bool> RunRepairPrinter(string printerHelperExe, string pdfCreatorExe, string printerName)
    {
        _logger.Info("Repairing printer {0}", printerName);

        var printerArgs = new[]
        {
            "repairprinter",
            "-name=" + printerName,
            "-portapplication=" + pdfCreatorExe
        };

        return await RunPrinterHelper(printerHelperExe, printerArgs);
    }

    /// <summary>
    /// Returns true at once when the edition does not install printers and no printer is missing.
    /// The return value reflects only the install, update or repair step, not the later additions
    /// of missing printers.
    /// </summary>
    public async Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters)
    {
        // Materialized once because the sequence is checked twice and then iterated.
        var missingPrinterList = missingPrinters.ToList();
        if (!_editionProperties.InstallPrinter && !missingPrinterList.Any())
            return true; // no changes needed

        // A server install is recognized by the concrete type of the edition properties and turns
        // on the extra install switches.
        var isServerInstall = _editionProperties is ServerEditionProperties;
        try
        {
            var printerHelperExePath = _runtimeFileLocationProvider.PrinterHelperPath;
            // Every later helper call runs this copy in installDir, not the file at the runtime
            // location.
            var printerHelperTarget = PathSafe.Combine(installDir, "PrinterHelper.exe");
            try
            {
                _logger.Info("Copying PrinterHelper.exe to: {0}", printerHelperTarget);
                // The copy overwrites an existing file and is done only when the edition installs
                // printers; a copy error ends the method with false before any printer work.
                if (_editionProperties.InstallPrinter)
                    _file.Copy(printerHelperExePath, printerHelperTarget, true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while copying PrinterHelper.exe");
                return false;
            }

            var portApplicationExe = PathSafe.Combine(installDir, "PDFCreator-cli.exe");
            var printerName = "PDFCreator";

            bool installPrinterSuccessful;
            // Existing printers select an update, which only passes the port application path;
            // with none found, a full install under the single name is done.
            var installedPrinters = _printerHelper.GetPdfCreatorPrinters();
            if (installedPrinters.Any())
            {
                _logger.Warn("Updating printers");
                installPrinterSuccessful =
                    await RunUpdatePrinter(printerHelperTarget, portApplicationExe);
            }
            else
            {
                _logger.Warn("Installing printers");
                installPrinterSuccessful =
                    await RunInstallPrinter(printerHelperTarget, portApplicationExe, printerName, isServerInstall);
            }

            // Repair uses the same name and port application, and its result replaces the failed
            // one.
            if (!installPrinterSuccessful)
            {
                _logger.Warn("Installing printers failed, trying to repair the printers");
                installPrinterSuccessful = await RunRepairPrinter(printerHelperTarget, portApplicationExe, printerName);
            }

            // Each missing name gets its own addprinter run; those results are not checked, so a
            // failed add does not change the returned value.
            if (missingPrinterList.Any())
            {
                _logger.Warn("Add missing printers");
                foreach (var missingPrinter in missingPrinterList)
                {
                    var printerArgs = new[]
                    {
                        "addprinter",
                        "-name=" + missingPrinter
                    };

                    await RunPrinterHelper(printerHelperTarget, printerArgs);
                }
            }

            return installPrinterSuccessful;
        }
        catch (Exception ex)
        {
            // Any other exception, for example from printer enumeration or a helper run, is logged
            // and reported as false.
            _logger.Error(ex, "Error while installing the printers");
            return false;
        }
    }
}
