/*
 * Locates the setup's payload files in the directory of the running assembly. Each property
 * rebuilds its path on every read. MsiFilePath also searches the folder tree, and on a 32-bit
 * system without an x86 MSI it creates one by patching the x64 MSI with a delta file through
 * Octodiff.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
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

        public string ArchitectInstallerPath => PathSafe.Combine(RuntimePath, "architect_setup.exe");

        public string PrinterHelperPath => PathSafe.Combine(RuntimePath, "PrinterHelper.exe");

        public string LicenseMarkdownFile => PathSafe.Combine(RuntimePath, "license.md");

        public string MsiFilePath
        {
            get
            {
                // Exactly one x64 MSI must exist anywhere below RuntimePath, or Single throws.
                var x64MsiFile = Directory.EnumerateFiles(RuntimePath, "*_x64.msi", SearchOption.AllDirectories).Single();
                var x86MsiFile = Directory.EnumerateFiles(RuntimePath, "*_x86.msi", SearchOption.AllDirectories)
                    .FirstOrDefault();
                // Without an x86 MSI its name is derived from the x64 one, e.g. Setup_x64.msi
                // becomes Setup_x86.msi.
                if (x86MsiFile == null)
                    x86MsiFile = x64MsiFile.Replace("_x64.msi", "_x86.msi");

                var selectedFile = Environment.Is64BitOperatingSystem ? x64MsiFile : x86MsiFile;

                if (Environment.Is64BitOperatingSystem)
                    return selectedFile;

                if (File.Exists(selectedFile))
                    return selectedFile;

                // The delta is expected beside the x86 target with ".delta" appended, e.g.
                // Setup_x86.msi.delta.
                var deltaFile = x86MsiFile + ".delta";
                UnpackDelta(deltaFile, x64MsiFile, x86MsiFile);
                return x86MsiFile;
            }
        }

        /// <summary>
        /// Blocks until Octodiff exits and throws on any non-zero exit code, so MsiFilePath returns
        /// the x86 path only after the patch succeeded.
        /// </summary>
        private void UnpackDelta(string deltaFile, string sourceFile, string targetFile)
        {
            using var process = new Process();

            process.StartInfo.FileName = PathSafe.Combine(RuntimePath, "Octodiff.exe");
            process.StartInfo.Arguments = "patch \"" + sourceFile + "\" \"" + deltaFile + "\" \"" + targetFile + "\"";
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

            process.Start();
            process.WaitForExit();

            if (process.ExitCode != 0)
                throw new Exception("Could not extract the x86 MSI file!");
        }
    }
}
