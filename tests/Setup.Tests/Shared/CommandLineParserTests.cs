/*
 * Checks how command line switches are recognised and how their values are read.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class CommandLineParserTests
    {
        /// <summary>
        /// Covers a flag, a switch given twice in different case, an empty value, a word without a
        /// slash and a value containing an equals sign.
        /// </summary>
        private readonly CommandLineParser _parser = new CommandLineParser(new[]
            { "/VerySilent", "/dir=C:\\old", "/Components=", "Silent", "/DIR=C:\\a=b" });

        /// <summary>
        /// Dir matches regardless of case, the later /DIR wins, and only the first equals sign
        /// splits name from value. Silent lacks the slash and is no switch.
        /// </summary>
        [Theory]
        [InlineData("VerySilent", true, false, "")]
        [InlineData("Dir", true, true, "C:\\a=b")]
        [InlineData("Components", true, false, "")]
        [InlineData("Silent", false, false, "")]
        public void Switches(string name, bool present, bool hasValue, string value)
        {
            Assert.Equal(present, _parser.HasArgument(name));
            Assert.Equal(hasValue, _parser.HasArgumentWithValue(name));
            Assert.Equal(value, _parser.GetArgument(name));
        }
    }
}
