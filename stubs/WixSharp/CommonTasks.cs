// Stand-in for WixSharp's AppSearch: answers from the stand-in's installed-products store, not from Windows Installer.
using System;
using System.Linq;
using Microsoft.Deployment.WindowsInstaller;

namespace WixSharp
{
    public static class CommonTasks
    {
        /// <summary>
        /// Unknown codes give null (name, version) or an empty array (related products).
        /// </summary>
        public static class AppSearch
        {
            public static string[] GetRelatedProducts(string upgradeCode)
            {
                return InstalledProductStore.FindByUpgradeCode(upgradeCode).Select(p => p.ProductCode).ToArray();
            }

            public static Version GetProductVersionFromUpgradeCode(string upgradeCode)
            {
                return InstalledProductStore.FindByUpgradeCode(upgradeCode).FirstOrDefault()?.ProductVersion;
            }

            public static string GetProductName(string productCode)
            {
                return InstalledProductStore.FindByProductCode(productCode)?.ProductName;
            }

            public static Version GetProductVersion(string productCode)
            {
                return InstalledProductStore.FindByProductCode(productCode)?.ProductVersion;
            }
        }
    }
}
