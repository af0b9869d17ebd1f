using System;
using Microsoft.Deployment.WindowsInstaller;
using taldario.PDFCreator.Setup.Shared.Helper;
using WixSharpHelpers.WindowsInstallerSession;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    public class SessionPropertiesWrapperTests
    {
        private static SessionPropertiesWrapper Wrap(Session session)
        {
            return new SessionPropertiesWrapper(new SessionWrapper(session));
        }

        [Fact]
        public void GetInstallCheckProperties_TakesTheSessionProperties()
        {
            var session = new Session
            {
                ["PDFCREATORPRODUCTID"] = "12",
                ["PDFCREATORPRODUCTVERSION"] = "5.1.0.7",
                ["LANGUAGEISO2LETTERCODE"] = "de",
                ["WIXSHARP_RUNTIME_DATA"] = "UiLoaded=true",
                ["WIX_UPGRADE_DETECTED"] = "{11111111-2222-3333-4444-555555555555}",
                ["PROXYNAME"] = "proxy:8080",
                ["INSTALLDIR"] = @"C:\Program Files\App"
            };
            session.Features.Add(new FeatureInfo { Name = "Printer", CurrentState = InstallState.Local });
            session.Features.Add(new FeatureInfo { Name = "Images2Pdf", CurrentState = InstallState.Absent });

            var wrapper = Wrap(session);
            var properties = wrapper.GetInstallCheckProperties();

            Assert.Equal(12, properties.PdfcreatorProductId);
            Assert.Equal(new Version(5, 1, 0, 7), properties.PdfcreatorProductVersion);
            Assert.Equal("de", properties.LanguageIso2LetterCode);
            Assert.Equal("UiLoaded=true", properties.WixsharpRuntimeData);
            Assert.True(properties.Update);
            Assert.Equal(new[] { "Printer" }, wrapper.Features);
            Assert.Equal("proxy:8080", wrapper.ProxySettings.ProxyAddress);
            Assert.Equal(@"C:\Program Files\App", wrapper.InstallDir);
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("twelve", "5.x")]
        public void GetInstallCheckProperties_UnreadableIdAndVersionBecomeZero(string productId, string version)
        {
            var session = new Session { ["PDFCREATORPRODUCTID"] = productId, ["PDFCREATORPRODUCTVERSION"] = version };

            var properties = Wrap(session).GetInstallCheckProperties();

            Assert.Equal(0, properties.PdfcreatorProductId);
            Assert.Equal(new Version(0, 0, 0, 0), properties.PdfcreatorProductVersion);
            Assert.False(properties.Update);
        }

        [Theory]
        [InlineData("UiLoaded=true", SetupMode.Interactive)]
        [InlineData("Campaign=x\r\n  uiloaded=TRUE  \nLang=de", SetupMode.Interactive)]
        [InlineData("", SetupMode.Silent)]
        [InlineData("UiLoaded=false", SetupMode.Silent)]
        [InlineData("UiLoaded=true;Lang=de", SetupMode.Silent)]
        public void IsUiLoaded_InteractiveOnlyWithAUiLoadedTrueLine(string runtimeData, SetupMode expected)
        {
            var session = new Session { ["WIXSHARP_RUNTIME_DATA"] = runtimeData };

            Assert.Equal(expected, Wrap(session).IsUiLoaded());
        }
    }
}
