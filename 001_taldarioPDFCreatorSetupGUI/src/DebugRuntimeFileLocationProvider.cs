/*
 * Finds installer files in a developer repository's build tree rather than beside the running
 * assembly. The constructor resolves every path once. It walks six folders up from the assembly
 * directory to the repository root and takes the single MSI matching the OS bitness from the
 * bootstrapper build output. The remaining properties point into the packages folder and that same
 * output folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using SystemInterface.IO;
using taldario.PDFCreator.Setup.Shared.Helper;
using Directory = System.IO.Directory;

namespace taldario.PDFCreator.Setup.GUI
{
    public class DebugRuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public DebugRuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
        {
            var repoRoot = Path.GetFullPath(PathSafe.Combine(assemblyHelper.GetAssemblyDirectory(), @"..\..\..\..\..\.."));
            var bootstrapperBuildDir = PathSafe.Combine(repoRoot, @"build\tmp\bootstrapper");
            var msiPattern = Environment.Is64BitOperatingSystem ? "*_x64.msi" : "*_x86.msi";

            try
            {
                // Single throws when no MSI matches and also when several do, so both cases end in
                // the message box and process exit below.
                MsiFilePath = Directory.EnumerateFiles(bootstrapperBuildDir, msiPattern, SearchOption.TopDirectoryOnly).Single();
            }
            catch
            {
                MessageBox.Show($"Could not find MSI file in build dir: {bootstrapperBuildDir}" + "\nPlease run the build script first!");
                Environment.Exit(1);
            }

            var packagesDir = PathSafe.Combine(repoRoot, @"packages");
            PrinterHelperPath = PathSafe.Combine(packagesDir, @"PrinterHelper\lib\PrinterHelper.exe");
            var architectInstallerDir = PathSafe.Combine(packagesDir, "PDFArchitect.Installer", "tools");
            // First throws if no executable exists anywhere under the tools folder, and nothing
            // here catches that exception.
            ArchitectInstallerPath = Directory.EnumerateFiles(architectInstallerDir, "*.exe", SearchOption.AllDirectories).First();

            LicenseMarkdownFile = PathSafe.Combine(bootstrapperBuildDir, "license.md");
        }

        public string ArchitectInstallerPath { get; }
        public string MsiFilePath { get; }
        public string LicenseMarkdownFile { get; }
        public string PrinterHelperPath { get; }
    }
}
