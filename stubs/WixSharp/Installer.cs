// Stand-in for the Windows Installer API that the setup's WixSharpSetup calls: installs a stand-in package (plain
// "Name=Value" lines, see InstalledProduct) by recording it in the installed-products store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    public static class Installer
    {
        /// <summary>
        /// ERROR_INSTALL_PACKAGE_OPEN_FAILED.
        /// </summary>
        public const int PackageOpenFailed = 1619;

        private static readonly string[] Actions =
            { "CostFinalize", "RemoveExistingProducts", "InstallFiles", "RegisterProduct", "InstallFinalize" };

        /// <summary>
        /// Null when the file is missing or names no product code or version.
        /// </summary>
        public static InstalledProduct OpenPackage(string packagePath)
        {
            if (!File.Exists(packagePath))
                return null;

            var package = InstalledProduct.Read(packagePath);
            return package.ProductCode == null || package.ProductVersion == null ? null : package;
        }

        /// <summary>
        /// Works as "msiexec /i package commandLine /l*v logFile": reports each action and the progress (position,
        /// total), removes the products with the same upgrade code, creates INSTALLDIR and records the product.
        /// Returns 0, or 1619 when the package cannot be opened.
        /// </summary>
        public static int InstallProduct(string packagePath, string commandLine, string logFile,
            Action<string> actionStarted, Action<int, int> progress)
        {
            var log = new List<string> { "Package: " + packagePath, "Command line: " + commandLine };
            var package = OpenPackage(packagePath);
            if (package == null)
            {
                log.Add("The package could not be opened. Return value " + PackageOpenFailed);
                File.WriteAllLines(logFile, log);
                return PackageOpenFailed;
            }

            for (var i = 0; i < Actions.Length; i++)
            {
                log.Add("Action start: " + Actions[i]);
                actionStarted(Actions[i]);
                if (Actions[i] == "RemoveExistingProducts")
                    RemoveRelatedProducts(package, log);
                if (Actions[i] == "InstallFiles" && GetProperty(commandLine, "INSTALLDIR") is string installDir)
                    Directory.CreateDirectory(installDir);
                if (Actions[i] == "RegisterProduct")
                    InstalledProductStore.Record(package);
                progress(i + 1, Actions.Length);
            }

            log.Add($"Product: {package.ProductName} {package.ProductVersion} -- Installation completed successfully.");
            File.WriteAllLines(logFile, log);
            return 0;
        }

        private static void RemoveRelatedProducts(InstalledProduct package, List<string> log)
        {
            foreach (var installed in InstalledProductStore.FindByUpgradeCode(package.UpgradeCode))
            {
                log.Add($"Removing {installed.ProductName} {installed.ProductVersion}");
                InstalledProductStore.Remove(installed);
            }
        }

        /// <summary>
        /// Properties are written NAME="value" with inner quotes doubled; null when the property is not given.
        /// </summary>
        private static string GetProperty(string commandLine, string name)
        {
            var match = Regex.Matches(commandLine, "(\\w+)=\"((?:[^\"]|\"\")*)\"").FirstOrDefault(m => m.Groups[1].Value == name);
            return match?.Groups[2].Value.Replace("\"\"", "\"");
        }
    }
}
