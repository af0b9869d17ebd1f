using System;
using System.Collections.Generic;
using SystemInterface.Microsoft.Win32;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    [Collection(InstalledProductsCollection.Name)]
    public class InstalledProgramsHelperTests
    {
        private const string Uninstall = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string AppId = "{11111111-2222-3333-4444-555555555555}";
        private const string Uninstall32 = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

        [Theory]
        [InlineData(false, "Old PDF Tool", "Other PDF Printer")]
        [InlineData(true, "Old PDF Tool 2.0.1", "Other PDF Printer 7.3.0.5")]
        public void GetInstalledMsiPrograms_NamesTheInstalledIncompatibleProductsInListOrder(bool withVersion, string first, string second)
        {
            var oldTool = Guid.NewGuid();
            var otherPrinter = Guid.NewGuid();
            InstalledProductsFolder.Install(otherPrinter, "Other PDF Printer", "7.3.0.5");
            InstalledProductsFolder.Install(oldTool, "Old PDF Tool", "2.0.1");

            var installed = new InstalledProgramsHelper().GetInstalledMsiPrograms(new[] { oldTool, Guid.NewGuid(), otherPrinter }, withVersion);

            Assert.Equal(new[] { first, second }, installed);
        }

        [Theory]
        [InlineData(Uninstall + AppId + "_is1", "Old PDF Printer 1.7.3")]
        [InlineData(Uninstall32 + AppId + "_is1", "Old PDF Printer 1.7.3")]
        [InlineData(Uninstall + AppId, null)]
        public void InnoSetupHelper_ReadsDisplayNameOfTheIs1UninstallKeyInBothViews(string key, string expected)
        {
            var registry = new FakeRegistry { Values = { [key] = "Old PDF Printer 1.7.3" } };
            var helper = new InnoSetupHelper(registry);

            Assert.Equal(expected, helper.GetInstalledProductName(AppId));
            Assert.Equal(expected != null, helper.IsProductInstalled(AppId));
        }

        private class FakeRegistry : IRegistry
        {
            public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

            public object GetValue(string keyName, string valueName, object defaultValue)
            {
                return valueName == "DisplayName" && Values.TryGetValue(keyName, out var value) ? value : defaultValue;
            }

            public void SetValue(string keyName, string valueName, object value)
            {
                throw new NotSupportedException();
            }
        }
    }
}
