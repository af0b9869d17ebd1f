using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    /// <summary>
    /// Tests that read or write the installed-products store run alone, with the store in a fresh temp folder.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class InstalledProductsCollection : ICollectionFixture<InstalledProductsFolder>
    {
        public const string Name = "Installed products store";
    }

    public sealed class InstalledProductsFolder : IDisposable
    {
        private readonly string _previous = Environment.GetEnvironmentVariable(InstalledProductStore.FolderVariable);
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        public InstalledProductsFolder()
        {
            Environment.SetEnvironmentVariable(InstalledProductStore.FolderVariable, _folder);
        }

        /// <summary>
        /// Records a product with a new product code, written in upper case as Windows Installer does.
        /// </summary>
        public static InstalledProduct Install(Guid upgradeCode, string name, string version)
        {
            var product = new InstalledProduct
            {
                ProductCode = Guid.NewGuid().ToString("B").ToUpperInvariant(),
                UpgradeCode = upgradeCode.ToString("B").ToUpperInvariant(),
                ProductName = name,
                ProductVersion = Version.Parse(version)
            };
            InstalledProductStore.Record(product);
            return product;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(InstalledProductStore.FolderVariable, _previous);
            Directory.Delete(_folder, true);
        }
    }
}
