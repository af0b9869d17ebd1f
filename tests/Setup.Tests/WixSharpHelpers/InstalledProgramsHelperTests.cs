/*
 * Checks that InnoSetupHelper finds an Inno Setup product by reading the DisplayName value under
 * the app id's uninstall key with the "_is1" suffix, in both the 64-bit and the WOW6432Node
 * registry view, using an in-memory registry.
 */
using System;
using System.Collections.Generic;
using SystemInterface.Microsoft.Win32;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    public class InstalledProgramsHelperTests
    {
        private const string Uninstall = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string AppId = "{11111111-2222-3333-4444-555555555555}";
        private const string Uninstall32 = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// The third case stores the name under the key without "_is1", so the helper must find
        /// nothing there.
        /// </summary>
        [Theory]
        [InlineData(Uninstall + AppId + "_is1", "Old PDF Printer 1.7.3")]
        [InlineData(Uninstall32 + AppId + "_is1", "Old PDF Printer 1.7.3")]
        [InlineData(Uninstall + AppId, null)]
        public void InnoSetupHelper_ReadsDisplayNameOfTheIs1UninstallKeyInBothViews(string key, string expected)
        {
            var registry = new FakeRegistry { Values = { [key] = "Old PDF Printer 1.7.3" } };
            var helper = new InnoSetupHelper(registry);

            Assert.Equal(expected, helper.GetInstalledProductName(AppId));
            // IsProductInstalled is expected to be true exactly when a name was found.
            Assert.Equal(expected != null, helper.IsProductInstalled(AppId));
        }

        private class FakeRegistry : IRegistry
        {
            public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

            public object GetValue(string keyName, string valueName, object defaultValue)
            {
                // Returns the stored string only for DisplayName under an exactly matching key
                // path; any other read gets the caller's default.
                return valueName == "DisplayName" && Values.TryGetValue(keyName, out var value) ? value : defaultValue;
            }

            public void SetValue(string keyName, string valueName, object value)
            {
                // Any write by the helper fails the test.
                throw new NotSupportedException();
            }
        }
    }
}
