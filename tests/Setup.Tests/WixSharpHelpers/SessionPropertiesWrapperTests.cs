/*
 * Checks how SessionPropertiesWrapper turns raw session strings into typed values: an unparsable
 * product id and version fall back to zero, and the UI-loaded flag is read from line-separated
 * runtime data.
 */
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
        public void GetInstallCheckProperties_UnreadableIdAndVersionBecomeZero()
        {
            var session = new Session { ["PDFCREATORPRODUCTID"] = "twelve", ["PDFCREATORPRODUCTVERSION"] = "5.x" };

            var properties = Wrap(session).GetInstallCheckProperties();

            Assert.Equal(0, properties.PdfcreatorProductId);
            Assert.Equal(new Version(0, 0, 0, 0), properties.PdfcreatorProductVersion);
        }

        /// <summary>
        /// The UiLoaded line matches regardless of case and surrounding spaces, and both CRLF and
        /// LF split lines; a semicolon does not, so the second case has no UiLoaded line of its
        /// own.
        /// </summary>
        [Theory]
        [InlineData("Campaign=x\r\n  uiloaded=TRUE  \nLang=de", SetupMode.Interactive)]
        [InlineData("UiLoaded=true;Lang=de", SetupMode.Silent)]
        public void IsUiLoaded_InteractiveOnlyWithAUiLoadedTrueLine(string runtimeData, SetupMode expected)
        {
            var session = new Session { ["WIXSHARP_RUNTIME_DATA"] = runtimeData };

            Assert.Equal(expected, Wrap(session).IsUiLoaded());
        }
    }
}
