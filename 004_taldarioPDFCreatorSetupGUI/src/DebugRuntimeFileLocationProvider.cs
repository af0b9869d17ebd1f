/*
 * Finds the setup's input files inside a source checkout instead of next to the running program.
 * Every path is resolved once in the constructor, starting from a root six directory levels above
 * the assembly directory, and is then exposed through read-only properties.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class DebugRuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public DebugRuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
        {
            var repoRoot = Path.GetFullPath(PathSafe.Combine(assemblyHelper.GetAssemblyDirectory(), @"..\..\..\..\..\.."));

            var bootstrapperBuildDir = PathSafe.Combine(repoRoot, @"build\tmp\bootstrapper");
            // Picks the MSI that matches the OS bitness, e.g. "*_x64.msi" on 64-bit Windows.
            var msiFilePattern = Environment.Is64BitOperatingSystem ? "*_x64.msi" : "*_x86.msi";

            try
            {
                // Single throws when the folder is missing or holds zero or several matches. Any
                // such exception shows a message box and ends the process with exit code 1.
                MsiFilePath = Directory.EnumerateFiles(bootstrapperBuildDir, msiFilePattern, SearchOption.TopDirectoryOnly).Single();
            }
            catch
            {
                MessageBox.Show($"Could not find MSI file in build dir: {bootstrapperBuildDir}\nPlease run the build script first!");
                Environment.Exit(1);
            }

            var packageDir = PathSafe.Combine(repoRoot, "packages");
            PrinterHelperPath = PathSafe.Combine(packageDir, @"PrinterHelper\lib\PrinterHelper.exe");

            var architectInstallerDir = PathSafe.Combine(packageDir, "PDFArchitect.Installer", "tools");
            // With no .exe found, First throws, and that exception leaves the constructor.
            ArchitectInstallerPath = Directory.EnumerateFiles(architectInstallerDir, "*.exe", SearchOption.AllDirectories).First();

            LicenseMarkdownFile = PathSafe.Combine(bootstrapperBuildDir, "license.md");
        }

        public string ArchitectInstallerPath { get; }

        public string MsiFilePath { get; }

        public string LicenseMarkdownFile { get; }
        public string PrinterHelperPath { get; }
    }
}
