/*
 * Resolves installer files relative to the directory of the running assembly. Most paths are fixed
 * file names in that directory. MsiFilePath searches the directory tree on each read. On a 32-bit
 * OS with no x86 MSI on disk, it rebuilds that MSI by running Octodiff to apply a delta file to
 * the x64 MSI.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SystemInterface.IO;
using taldario.PDFCreator.Setup.Shared.Helper;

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
                // Exactly one x64 MSI must exist below the runtime folder or Single throws; the
                // x86 MSI may be absent.
                var x64MsiFile = Directory.EnumerateFiles(RuntimePath, "*_x64.msi", SearchOption.AllDirectories).Single();
                var x86MsiFile = Directory.EnumerateFiles(RuntimePath, "*_x86.msi", SearchOption.AllDirectories).FirstOrDefault();

                if (x86MsiFile == null)
                    x86MsiFile = x64MsiFile.Replace("_x64.msi", "_x86.msi");

                var path = Environment.Is64BitOperatingSystem ? x64MsiFile : x86MsiFile;

                // On a 64-bit OS the x64 path is returned without checking that it exists.
                if (Environment.Is64BitOperatingSystem || File.Exists(path))
                    return path;

                // For example, setup_x86.msi.delta beside the expected x86 file.
                var deltaFile = x86MsiFile + ".delta";

                UnpackDelta(deltaFile, x64MsiFile, x86MsiFile);

                return x86MsiFile;
            }
        }

        private void UnpackDelta(string deltaFile, string sourceFile, string targetFile)
        {
            using var patchProcess = new Process();
            patchProcess.StartInfo.FileName = PathSafe.Combine(RuntimePath, "Octodiff.exe");
            patchProcess.StartInfo.Arguments = "patch \"" + sourceFile + "\" \"" + deltaFile + "\" \"" + targetFile + "\"";
            patchProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;


            patchProcess.Start();
            patchProcess.WaitForExit();

            // A nonzero exit throws, so the getter never returns a path whose patch reported
            // failure.
            if (patchProcess.ExitCode != 0)
            {
                throw new System.Exception("Could not extract the x86 MSI file!");
            }
        }
    }
}
