using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class CommandLineParserTests
    {
        private readonly CommandLineParser _parser = new CommandLineParser(new[]
            { "/VerySilent", "/lang=de", "/Dir=C:\\a=b", "/Components=", "Silent", "/LANG=fr" });

        [Theory]
        [InlineData("VerySilent", true, false, "")]
        [InlineData("verysilent", true, false, "")]
        [InlineData("Lang", true, true, "fr")]
        [InlineData("Dir", true, true, "C:\\a=b")]
        [InlineData("Components", true, false, "")]
        [InlineData("Silent", false, false, "")]
        [InlineData("NoIcons", false, false, "")]
        public void Switches(string name, bool present, bool hasValue, string value)
        {
            Assert.Equal(present, _parser.HasArgument(name));
            Assert.Equal(hasValue, _parser.HasArgumentWithValue(name));
            Assert.Equal(value, _parser.GetArgument(name));
        }
    }
}
