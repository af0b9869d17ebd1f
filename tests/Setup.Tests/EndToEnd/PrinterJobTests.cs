using System;
using System.IO;
using System.Threading.Tasks;
using Setup.Tests.WixSharpHelpers;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.EndToEnd
{
    /// <summary>
    /// The printer job through PrinterInstaller, the real ProcessStarter and the stand-in PrinterHelper.
    /// </summary>
    [Collection(InstalledProductsCollection.Name)]
    public sealed class PrinterJobTests : IDisposable
    {
        private readonly TestMachine _machine = new TestMachine();
        private readonly PrinterHelperLogs _printerHelper = new PrinterHelperLogs();

        public void Dispose() => _machine.Dispose();

        [Theory]
        [InlineData("PDFCreator Server", new string[0], new string[0], false, "installprinter -name=PDFCreator -portapplication={0} -server -packageaware")]
        [InlineData("PDFCreator", new[] { "PDFCreator" }, new[] { "Invoices", "Letters" }, false,
            "updateprinter -portapplication={0}|addprinter -name=Invoices|addprinter -name=Letters")]
        [InlineData("PDFCreator", new string[0], new string[0], true, "repairprinter -name=PDFCreator -portapplication={0}")]
        public async Task InstallOrUpdatePrinter_RunsPrinterHelperForWhatTheMachineHasAndMisses(string productName,
            string[] installedPrinters, string[] missingPrinters, bool firstRunFails, string expectedRuns)
        {
            _machine.PlacePrinterHelperDll();
            _printerHelper.FailNextRun = firstRunFails;
            var printerInstaller = new PrinterInstaller(_machine.Files, EditionHelper.GetEditionProperties(productName),
                new ProcessStarter(), new TestPrinters(installedPrinters), _printerHelper, _printerHelper);

            var done = await printerInstaller.InstallOrUpdatePrinterIfRequired(_machine.InstallDir, missingPrinters);

            Assert.True(done);
            var portApplication = Path.Combine(_machine.InstallDir, "PDFCreator-cli.exe");
            Assert.Equal(string.Format(expectedRuns, portApplication).Split('|'), _printerHelper.Runs);
        }
    }
}
