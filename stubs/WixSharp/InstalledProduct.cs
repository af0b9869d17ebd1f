// Stand-in for one product that Windows Installer knows; also the shape of a stand-in package.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Stored as plain "Name=Value" lines (ProductCode, UpgradeCode, ProductName, ProductVersion); other lines
    /// are ignored, a missing or unreadable value is null.
    /// </summary>
    public class InstalledProduct
    {
        public string ProductCode { get; set; }

        public string UpgradeCode { get; set; }

        public string ProductName { get; set; }

        public Version ProductVersion { get; set; }

        public static InstalledProduct Read(string file)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in File.ReadAllLines(file))
            {
                var parts = line.Split('=', 2);
                if (parts.Length == 2)
                    values[parts[0].Trim()] = parts[1].Trim();
            }

            Version.TryParse(values.GetValueOrDefault(nameof(ProductVersion)), out var productVersion);
            return new InstalledProduct
            {
                ProductCode = values.GetValueOrDefault(nameof(ProductCode)),
                UpgradeCode = values.GetValueOrDefault(nameof(UpgradeCode)),
                ProductName = values.GetValueOrDefault(nameof(ProductName)),
                ProductVersion = productVersion
            };
        }

        public void Write(string file)
        {
            File.WriteAllLines(file, new[]
            {
                $"{nameof(ProductCode)}={ProductCode}",
                $"{nameof(UpgradeCode)}={UpgradeCode}",
                $"{nameof(ProductName)}={ProductName}",
                $"{nameof(ProductVersion)}={ProductVersion}"
            });
        }
    }
}
