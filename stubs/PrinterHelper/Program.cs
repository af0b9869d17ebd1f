// Stand-in for PrinterHelper.exe, the printer device tool: writes its arguments to the -log= file and exits 0.
// One argument a line; a log it cannot write is its only failure (exit code 1).
using System;
using System.IO;
using System.Linq;

var logFile = args.FirstOrDefault(a => a.StartsWith("-log=", StringComparison.OrdinalIgnoreCase));
try
{
    if (logFile != null)
        File.WriteAllLines(logFile.Substring("-log=".Length), args);
}
catch (IOException)
{
    return 1;
}

return 0;
