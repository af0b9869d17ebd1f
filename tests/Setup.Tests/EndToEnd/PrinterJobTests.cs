/*
 * Drives PrinterInstaller against the PrinterHelper tool for four machine states and checks both
 * its result and the argument list of every tool run that left a log. Each row sets the edition,
 * the printers the machine reports, the printers to add back and how many runs fail.
 */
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
        [InlineData("PDFCreator Server", new string[0], new string[0], 0, true, "installprinter -name=PDFCreator -portapplication={0} -server -packageaware")]
        [InlineData("PDFCreator", new[] { "PDFCreator" }, new[] { "Invoices", "Letters" }, 0, true,
            "updateprinter -portapplication={0}|addprinter -name=Invoices|addprinter -name=Letters")]
        [InlineData("PDFCreator", new string[0], new string[0], 1, true, "repairprinter -name=PDFCreator -portapplication={0}")]
        [InlineData("PDFCreator", new string[0], new string[0], 2, false, "")]
        public async Task InstallOrUpdatePrinter_RunsPrinterHelperForWhatTheMachineHasAndMisses(string productName,
            string[] installedPrinters, string[] missingPrinters, int failingRuns, bool done, string expectedRuns)
        {
            // The tool copied into InstallDir needs its dll beside it before any run.
            _machine.PlacePrinterHelperDll();
            // Row three fails the first run and expects only the repairprinter retry; row four
            // fails two runs and expects false with no logged runs.
            _printerHelper.RunsToFail = failingRuns;
            var printerInstaller = new PrinterInstaller(_machine.Files, EditionHelper.GetEditionProperties(productName),
                new ProcessStarter(), new TestPrinters(installedPrinters), _printerHelper, _printerHelper);

            Assert.Equal(done, await printerInstaller.InstallOrUpdatePrinterIfRequired(_machine.InstallDir, missingPrinters));
            var portApplication = Path.Combine(_machine.InstallDir, "PDFCreator-cli.exe");
            // Runs are split on '|', and RemoveEmptyEntries turns the empty last row into an empty
            // array.
            Assert.Equal(string.Format(expectedRuns, portApplication).Split('|', StringSplitOptions.RemoveEmptyEntries), _printerHelper.Runs);
        }
    }
}
