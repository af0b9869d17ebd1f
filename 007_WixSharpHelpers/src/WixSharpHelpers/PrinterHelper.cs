/*
 * Installs, updates and removes the setup's printers by running the bundled PrinterHelper.exe from
 * the install directory, and finds existing printers through the winspool functions EnumPrinters
 * and EnumPorts. InstallPrinter reads session properties and calls GetPdfCreatorPrinters to see
 * whether any local printer already uses a port of the "pdfcmon" monitor. It chooses a fresh
 * install or an update from that answer, builds the command line, waits up to a minute, and copies
 * the helper's own log file into this class's NLog log. Both native enumerations first query the
 * needed size, then fill an unmanaged buffer that is freed before returning. UninstallPrinter
 * hands its work to ProcessExecutor instead.
 */
using System;

namespace WixSharpHelpers;

using Microsoft.Deployment.WindowsInstaller;
using NLog;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using WixSharp;
using WixSharpHelpers.WindowsInstallerSession;
using SystemInterface.IO;

public class PrinterHelper : IPrinterHelper
{
    /// <summary>
    /// NLog logger named after this class; every message of the install action goes through it.
    /// </summary>
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Injected file system abstractions, used only for the temporary log file; executable paths
    /// are built with System.IO.Path.
    /// </summary>
    private readonly IPath _path;
    private readonly IFile _file;

    public PrinterHelper(IPath path, IFile file)
    {
        _path = path;
        _file = file;
    }

    /// <summary>
    /// Managed copy of the Win32 PORT_INFO_2 record. Field order and Unicode strings must match
    /// what EnumPorts writes at level 2, because the buffer is read by sequential marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PORT_INFO_2
    {

        [MarshalAs(UnmanagedType.LPTStr)]
        public string pPortName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pMonitorName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pDescription;
        public PortType fPortType;
        public uint Reserved;
    }

    /// <summary>
    /// Flags for EnumPrinters; only PRINTER_ENUM_LOCAL is used here, and CONNECTIONS and FAVORITE
    /// share the value 4.
    /// </summary>
    private enum PrinterEnumFlags
    {
        PRINTER_ENUM_DEFAULT = 0x00000001,
        PRINTER_ENUM_LOCAL = 0x00000002,
        PRINTER_ENUM_CONNECTIONS = 0x00000004,
        PRINTER_ENUM_FAVORITE = 0x00000004,
        PRINTER_ENUM_NAME = 0x00000008,
        PRINTER_ENUM_REMOTE = 0x00000010,
        PRINTER_ENUM_SHARED = 0x00000020,
        PRINTER_ENUM_NETWORK = 0x00000040,
        PRINTER_ENUM_EXPAND = 0x00004000,
        PRINTER_ENUM_CONTAINER = 0x00008000,
        PRINTER_ENUM_ICONMASK = 0x00ff0000,
        PRINTER_ENUM_ICON1 = 0x00010000,
        PRINTER_ENUM_ICON2 = 0x00020000,
        PRINTER_ENUM_ICON3 = 0x00040000,
        PRINTER_ENUM_ICON4 = 0x00080000,
        PRINTER_ENUM_ICON5 = 0x00100000,
        PRINTER_ENUM_ICON6 = 0x00200000,
        PRINTER_ENUM_ICON7 = 0x00400000,
        PRINTER_ENUM_ICON8 = 0x00800000,
        PRINTER_ENUM_HIDE = 0x01000000
    }

    /// <summary>
    /// Managed copy of PRINTER_INFO_5, read from the level 5 EnumPrinters buffer; only the printer
    /// and port names are used.
    /// </summary>
    private struct PRINTER_INFO_5
    {
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pPrinterName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pPortName;
        public uint Attributes;
        public uint DeviceNotSelectedTimeout;
        public uint TransmissionRetryTimeout;
    }

    /// <summary>
    /// Bit flags of the fPortType field; one port may combine several of them.
    /// </summary>
    public enum PortType
    {
        Write = 0x00000001,
        Read = 0x00000002,
        Redirected = 0x00000004,
        NetAttached = 0x00000008,
    }

    /// <summary>
    /// SetLastError must stay true because the wrappers read failures with
    /// Marshal.GetLastWin32Error; CharSet.Auto binds the wide-character versions on Windows.
    /// </summary>
    [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool EnumPrinters(
        PrinterEnumFlags flags,
        string name,
        uint level,
        IntPtr pPrinterEnum,
        uint cbBuf,
        ref uint pcbNeeded,
        ref uint pcReturned);

    [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern bool EnumPorts(
        string pName,
        uint level,
        IntPtr lpbPorts,
        uint cbBuf,
        ref uint pcbNeeded,
        ref uint pcReturned);

    /// <summary>
    /// Copies the whole helper log into this logger between start and end markers, so it appears in
    /// the setup log.
    /// </summary>
    private void AddPrinterHelperLogfileToSessionLog(string printerhelperLogfile)
    {
        var log = _file.ReadAllText(printerhelperLogfile);
        _logger.Log("----------------- PrinterHelper log start -----------------", "");
        _logger.Log(log, "");
        _logger.Log("----------------- PrinterHelper log end -----------------", "");
    }

    /// <summary>
    /// Always returns Success, so a failed or timed-out printer setup is only logged and never
    /// aborts the installation; exceptions are caught and logged as well.
    /// </summary>
    public Microsoft.Deployment.WindowsInstaller.ActionResult InstallPrinter(Microsoft.Deployment.WindowsInstaller.Session session)
    {
        try
        {
            const string actionName = "InstallPrinter";
            _logger.Log("Starting install printer action", actionName);

            var installDir = session.Property("INSTALLDIR");
            var edition = session.Property("EDITION");
            var printerHelperExe = Path.Combine(installDir, "PrinterHelper.exe");

            _logger.Log($"EDITION: {edition}", actionName);
            _logger.Log($"INSTALLDIR: {installDir}", actionName);

            // Exact, case-sensitive match; any other EDITION value, including an empty one, takes
            // the non-server path and its executable as the port application.
            var isServerEditionInstalled = edition == "PDFCreatorServer";

            var applicationExecutable = isServerEditionInstalled ? "PrintJobSource.exe" : "PDFCreator-cli.exe";

            // Names are separated by backslashes; an empty property gives one empty entry, which
            // is replaced by the edition's default name, while later empty entries are kept.
            var printerNameList = session.Property("PRINTERNAMELIST").Split('\\');
            if (printerNameList[0].IsNullOrEmpty())
            {
                printerNameList[0] = isServerEditionInstalled ? "PDFCreator Server" : "PDFCreator";
            }

            // 255 remains the result when the helper does not exit within the wait, and that value
            // selects the timeout message below.
            var exitCode = 255;
            using var printerHelperProcess = new Process();
            var sb = new StringBuilder();
            // Each name is quoted and followed by a comma, so "A\B" becomes "A","B", with a
            // trailing comma.
            foreach (var printerName in printerNameList)
            {
                sb.Append(@"""" + printerName + @""",");
            }

            // Existing printers on the monitor's ports decide the mode: if none are found,
            // printers are installed under the given names; otherwise the existing ones are
            // updated with only the port application.
            var printers = GetPdfCreatorPrinters();
            _logger.Log($@"Found {printers.Count} printers.", actionName);
            foreach (var printer in printers)
            {
                _logger.Log(printer, actionName);
            }

            var portApplication = Path.Combine(installDir, applicationExecutable);
            string arguments;
            if (printers.Count == 0)
            {
                _logger.Log(@"No PDFCreator printer found. Attempting to install printers", actionName);
                arguments = @"installPrinter -name=" + sb + @" -PortApplication=""" + portApplication + @"""";
                // Server installs pass -server and -packageaware on first install, but only
                // -server on update.
                if (isServerEditionInstalled)
                    arguments += @" -server -packageaware";
            }
            else
            {
                _logger.Log(@"Updating PDFCreator printer", actionName);
                arguments = @"updatePrinter -PortApplication=""" + portApplication + @"""";

                if (isServerEditionInstalled)
                    arguments += @" -server";
            }

            // A new temporary file name is handed to the helper through -log so its output can be
            // merged into this log afterwards.
            var logFile = _path.GetTempFileName();
            arguments += @" -log=" + logFile;

            _logger.Log(@"PrinterHelper arguments: " + arguments, actionName);

            printerHelperProcess.StartInfo = new ProcessStartInfo(printerHelperExe, arguments);
            printerHelperProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            printerHelperProcess.Start();

            // Waits at most 60 seconds; on timeout exitCode keeps its value of 255.
            if (printerHelperProcess.WaitForExit(60000))
            {
                exitCode = printerHelperProcess.ExitCode;
            }

            if (exitCode == 0)
            {
                _logger.Log("Printer installed or updated successfully", actionName);
                _logger.Log("InstallPrinter Action ended", actionName);
            }
            else
            {
                var errorMessage = exitCode == 255 ? "The printer installation timed out" : "There was an error installing one or more printers";
                _logger.Log(errorMessage, actionName);
            }
            // The helper log is merged and then deleted only if the file exists at this point.
            if (System.IO.File.Exists(logFile))
            {
                AddPrinterHelperLogfileToSessionLog(logFile);
                _file.Delete(logFile);
            }
        }
        catch (Exception ex)
        {
            _logger.Log(ex, "", "InstallPrinter");
        }
        return ActionResult.Success;
    }

    /// <summary>
    /// Runs the helper with the single argument UninstallPrinter, which is also used as the log
    /// action name. Failure comes only from a missing executable or a run longer than 60 seconds,
    /// because ProcessExecutor ignores the exit code.
    /// </summary>
    public Microsoft.Deployment.WindowsInstaller.ActionResult UninstallPrinter(ISessionWrapper sessionWrapper)
    {
        var properties = new SessionPropertiesWrapper(sessionWrapper);
        var printerHelperExe = Path.Combine(properties.InstallDir, "PrinterHelper.exe");
        var processExecutor = new ProcessExecutor();
        return processExecutor.ExecuteProcess(printerHelperExe, "UninstallPrinter", "UninstallPrinter");
    }

    /// <summary>
    /// Returns the names of local printers whose port belongs to the "pdfcmon" monitor, grouped by
    /// port in port order. A Win32Exception from either enumeration gives an empty list; any other
    /// exception propagates.
    /// </summary>
    public List<string> GetPdfCreatorPrinters()
    {
        try
        {
            var available = EnumPrinters(PrinterEnumFlags.PRINTER_ENUM_LOCAL).ToList();
            var pdfcPorts = GetPorts("pdfcmon");
            var printerList = new List<string>();
            foreach (var port in pdfcPorts)
            {
                // Port names are compared case-sensitively here, unlike the monitor name in
                // GetPorts.
                var printerNames =
                    ( from pi in available
                      where pi.pPortName.Equals(port)
                      select pi.pPrinterName
                     ).ToList();
                printerList.AddRange(printerNames);
            }
            return printerList;
        }
        catch (Win32Exception)
        {
            return new List<string>();
        }
    }

    /// <summary>
    /// The first call passes no buffer, so Windows only reports the needed byte count in needed.
    /// </summary>
    private IEnumerable<PRINTER_INFO_5> EnumPrinters(
        PrinterEnumFlags flags)
    {
        uint level = 5;
        uint needed = 0;
        uint returned = 0;
        // Success with a zero-size buffer means there is nothing to list, so an empty array is
        // returned.
        if (EnumPrinters(flags, null, level, IntPtr.Zero, 0, ref needed, ref returned))
            return new PRINTER_INFO_5[0];
        var error = Marshal.GetLastWin32Error();
        // Any error other than insufficient buffer (0x7A, which is 122) is a real failure and is
        // raised.
        if (error != 0x7A) //ERROR_INSUFFICIENT_BUFFER
            throw new Win32Exception(error);
        var pAddr = Marshal.AllocHGlobal((int)needed);
        // If this call fails, the allocated buffer is freed before the throw.
        if (EnumPrinters(flags, null, level, pAddr, needed, ref needed, ref returned))
        {
            // Entries lie back to back, so each one is read one managed struct size further on.
            // PtrToStructure copies the strings into managed memory, which is why the buffer can
            // be freed once all entries are read.
            var printerInfo5 = new PRINTER_INFO_5[returned];
            var offset = pAddr;
            var type = typeof(PRINTER_INFO_5);
            var increment = Marshal.SizeOf(type);
            for (var i = 0; i < returned; i++)
            {
                printerInfo5[i] = (PRINTER_INFO_5)Marshal.PtrToStructure(offset, type);
                offset = (IntPtr)(offset.ToInt64() + increment);
            }
            Marshal.FreeHGlobal(pAddr);
            return printerInfo5;
        }
        error = Marshal.GetLastWin32Error();
        Marshal.FreeHGlobal(pAddr);
        throw new Win32Exception(error);
    }

    /// <summary>
    /// The monitor name matches regardless of letter case, so "PDFCMON" also matches "pdfcmon".
    /// </summary>
    private IList<string> GetPorts(string monitorName)
    {
        return (from p in GetInstalledPorts() where p.pMonitorName.Equals(monitorName, StringComparison.OrdinalIgnoreCase) select p.pPortName).ToList();
    }

    public PORT_INFO_2[] GetInstalledPorts()
    {
        uint pcbNeeded = 0;
        uint pcReturned = 0;
        // Unlike EnumPrinters above, success on the size query is treated as an error rather than
        // as an empty list.
        if (EnumPorts(null, 2, IntPtr.Zero, 0, ref pcbNeeded, ref pcReturned))
        {
            throw new Exception("EnumPorts should fail!");
        }

        var lastWin32Error = Marshal.GetLastWin32Error();
        if (lastWin32Error != 122) // ERROR_INSUFFICIENT_BUFFER
        {
            throw new Win32Exception(lastWin32Error);
        }

        var pPorts = Marshal.AllocHGlobal((int)pcbNeeded);
        if (!EnumPorts(null, 2, pPorts, pcbNeeded, ref pcbNeeded, ref pcReturned))
        {
            var error = Marshal.GetLastWin32Error();
            Marshal.FreeHGlobal(pPorts);
            throw new Win32Exception(error);
        }

        var portList = new List<PORT_INFO_2>();
        IntPtr portPointer = pPorts;
        for (int i = 0; i < pcReturned; i++)
        {
            PORT_INFO_2 portInfo = (PORT_INFO_2)Marshal.PtrToStructure(portPointer, typeof(PORT_INFO_2));
            // Entries without a monitor or port name are skipped, so GetPorts never compares a
            // null name.
            if (!string.IsNullOrEmpty(portInfo.pMonitorName) && !string.IsNullOrEmpty(portInfo.pPortName))
            {
                portList.Add(portInfo);
            }

            // The pointer advances for skipped entries too, so it stays aligned with the native
            // array.
            portPointer += Marshal.SizeOf(typeof(PORT_INFO_2));
        }
        Marshal.FreeHGlobal(pPorts);
        return portList.ToArray();
    }
}
