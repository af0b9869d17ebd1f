// Stand-in for PrinterHelper.exe, the printer device tool: writes its arguments to the -log= file and exits 0.
using System;
using System.IO;
using System.Linq;

namespace PrinterHelper
{
    public static class Program
    {
        /// <summary>
        /// One argument a line. A log it cannot write is its only failure (exit code 1).
        /// </summary>
        public static int Main(string[] args)
        {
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
        }
    }
}
