// Stand-in for Windows Installer's list of installed products: one InstalledProduct file per product code in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.WindowsInstaller
{
    public static class InstalledProductStore
    {
        /// <summary>
        /// Names the store folder; when unset, the folder is "WindowsInstallerStandIn" in the temp folder.
        /// </summary>
        public const string FolderVariable = "SETUP_INSTALLED_PRODUCTS_DIR";

        public static string Folder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), "WindowsInstallerStandIn") : folder;
            }
        }

        /// <summary>
        /// Recording a product code again replaces the earlier record.
        /// </summary>
        public static void Record(InstalledProduct product)
        {
            Directory.CreateDirectory(Folder);
            product.Write(FileOf(product));
        }

        public static void Remove(InstalledProduct product)
        {
            File.Delete(FileOf(product));
        }

        public static InstalledProduct FindByProductCode(string productCode)
        {
            return All().FirstOrDefault(p => SameCode(p.ProductCode, productCode));
        }

        /// <summary>
        /// Ordered by product code.
        /// </summary>
        public static InstalledProduct[] FindByUpgradeCode(string upgradeCode)
        {
            return All().Where(p => SameCode(p.UpgradeCode, upgradeCode)).ToArray();
        }

        private static IEnumerable<InstalledProduct> All()
        {
            var folder = Folder;
            if (!Directory.Exists(folder))
                return Enumerable.Empty<InstalledProduct>();

            return Directory.GetFiles(folder, "*.product").OrderBy(f => f, StringComparer.Ordinal).Select(InstalledProduct.Read);
        }

        private static string FileOf(InstalledProduct product)
        {
            return Path.Combine(Folder, product.ProductCode.ToUpperInvariant() + ".product");
        }

        // Codes are GUID strings in braces; callers write them in either case.
        private static bool SameCode(string code, string wanted)
        {
            return string.Equals(code, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}
