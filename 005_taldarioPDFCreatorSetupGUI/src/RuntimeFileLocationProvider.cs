/*
 * Resolves the helper executables, the license text and the MSI package that ship in the
 * assembly's directory. The MSI choice depends on OS bitness: a 64-bit system gets the x64
 * package, and a 32-bit system gets the x86 package. If the x86 package is not present as a file,
 * it is patched from the x64 one with Octodiff.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class RuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public RuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
        {
            RuntimePath = assemblyHelper.GetAssemblyDirectory();
        }

        private string RuntimePath { get; }

        public string PrinterHelperPath => PathSafe.Combine(RuntimePath, "PrinterHelper.exe");
        public string LicenseMarkdownFile => PathSafe.Combine(RuntimePath, "license.md");

        public string MsiFilePath
        {
            get
            {
                // Single throws unless exactly one x64 MSI exists anywhere below the directory.
                var msiFile = Directory.EnumerateFiles(RuntimePath, "*_x64.msi", SearchOption.AllDirectories).Single();

                // With no x86 MSI on disk, its path is derived from the x64 name, e.g.
                // Setup_x64.msi gives Setup_x86.msi, which is also where the patch writes.
                var msiFile86 = Directory.EnumerateFiles(RuntimePath, "*_x86.msi", SearchOption.AllDirectories).FirstOrDefault() ??
                                msiFile.Replace("_x64.msi", "_x86.msi");

                var msiFileChoice = Environment.Is64BitOperatingSystem ? msiFile : msiFile86;

                if (Environment.Is64BitOperatingSystem || File.Exists(msiFileChoice))
                     return msiFileChoice;

                // The delta sits beside the expected x86 file, e.g. Setup_x86.msi.delta.
                // WaitForExit blocks until patching ends, and a nonzero exit code throws.
                var deltaFile = msiFile86 + ".delta";
                UnpackDelta(deltaFile, msiFile, msiFile86);
                return msiFile86;
            }
        }

        private void UnpackDelta(string deltaFile, string sourceFile, string targetFile)
        {
            using var process = new Process
            {
                StartInfo =
                {
                    FileName = PathSafe.Combine(RuntimePath, "Octodiff.exe"),
                    Arguments = $"patch \"{sourceFile}\" \"{deltaFile}\" \"{targetFile}\"",
                    WindowStyle = ProcessWindowStyle.Hidden
                }
            };

            process.Start();
            process.WaitForExit();

            if (process.ExitCode != 0)
                throw new Exception("Could not extract the x86 MSI file!");
        }
    }
}
