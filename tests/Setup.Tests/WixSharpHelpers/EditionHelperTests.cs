/*
 * Checks that EditionHelper.GetEditionProperties maps each of five known product names, matched
 * regardless of case, to its own edition-properties type, and that a name outside that set throws
 * ArgumentException.
 */
using System;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    public class EditionHelperTests
    {
        [Theory]
        [InlineData("PDFCreator", typeof(FreeEditionProperties))]
        [InlineData("PDFCreator Professional", typeof(ProfessionalEditionProperties))]
        [InlineData("PDFCreator Custom", typeof(CustomEditionProperties))]
        [InlineData("pdfcreator server", typeof(ServerEditionProperties))]
        [InlineData("PDFCREATOR TERMINAL SERVER", typeof(TerminalServerEditionProperties))]
        public void GetEditionProperties_EveryProductNameIgnoringCase(string productName, Type expected)
        {
            Assert.IsType(expected, EditionHelper.GetEditionProperties(productName));
        }

        [Fact]
        public void GetEditionProperties_UnknownNameThrows()
        {
            // The name begins with "PDFCreator" yet must still throw rather than fall back to the
            // free edition.
            Assert.Throws<ArgumentException>(() => EditionHelper.GetEditionProperties("PDFCreator Enterprise"));
        }
    }
}
