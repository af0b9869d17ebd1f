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
        [InlineData("PDFCreator Terminal Server", typeof(TerminalServerEditionProperties))]
        [InlineData("PDFCreator Server", typeof(ServerEditionProperties))]
        [InlineData("PDFCreator Custom", typeof(CustomEditionProperties))]
        [InlineData("pdfcreator server", typeof(ServerEditionProperties))]
        [InlineData("PDFCREATOR TERMINAL SERVER", typeof(TerminalServerEditionProperties))]
        public void GetEditionProperties_EveryProductNameIgnoringCase(string productName, Type expected)
        {
            Assert.IsType(expected, EditionHelper.GetEditionProperties(productName));
        }

        [Theory]
        [InlineData("PDFCreator Enterprise")]
        [InlineData("PDFCreatorServer")]
        [InlineData("")]
        public void GetEditionProperties_UnknownNameThrows(string productName)
        {
            Assert.Throws<ArgumentException>(() => EditionHelper.GetEditionProperties(productName));
        }
    }
}
