/*
 * Runs complete setups through SetupWorkflow.Run with command-line arguments on a fresh
 * TestMachine. Each test checks the exit reason, the installed-products store, the logs copied
 * into the install directory and the usage reports sent. The tests share
 * InstalledProductsCollection, so they do not run in parallel with other users of the store folder
 * and of the environment variables that TestMachine changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Setup.Tests.WixSharpHelpers;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Installer;
using Xunit;

namespace Setup.Tests.EndToEnd
{
    /// <summary>
    /// Whole setups, composed as the start composes them; only the wizard's window is replaced by a launcher.
    /// </summary>
    [Collection(InstalledProductsCollection.Name)]
    public sealed class SetupWorkflowTests : IDisposable
    {
        private readonly TestMachine _machine = new TestMachine();

        public void Dispose() => _machine.Dispose();

        [Fact]
        public void VerySilentInstall_FromTheCommandLine_InstallsProductPrintersAndArchitect_CopiesLogsAndReports()
        {
            var installDir = _machine.InstallDir;
            _machine.PlacePrinterHelperDll();
            var setup = _machine.Compose("PDFCreator");
            var progress = new List<ProgressEventArgs>();
            setup.SetupRunner.ProgressPercentageChanged += (sender, args) => progress.Add(args);

            // /Components=HotFolder,PDFArchitect becomes ADDLOCAL="MAINPROGRAM,HOTFOLDER" in the
            // installer command line checked below, and PDF Architect is handed to the architect
            // tool.
            var exitReason = _machine.Run(setup, new TestLauncher(),
                "/VerySilent", "/Dir=" + installDir, "/NoIcons", "/Components=HotFolder,PDFArchitect");

            Assert.Equal(ExitReason.Success, exitReason);
            Assert.Equal(new Version(5, 3, 0, 1), TestMachine.InstalledProducts().Single().ProductVersion);
            // The package runs five actions, each reporting position and total, so the last
            // progress event is 5 of 5.
            Assert.Equal((5, 5), (progress.Last().Current, progress.Last().Total));
            Assert.Equal(installDir, _machine.Architect.InstalledWith.InstallDirectory);

            // A fresh machine reports no printers, so the setup installs the PDFCreator printer
            // rather than updating it.
            Assert.Contains("installprinter" + Environment.NewLine + "-name=PDFCreator" + Environment.NewLine
                + "-portapplication=" + Path.Combine(installDir, "PDFCreator-cli.exe"), _machine.CopiedLog(setup.LoggingHelper.LogFilename));
            Assert.Contains("Command line: ADDLOCAL=\"MAINPROGRAM,HOTFOLDER\" NOINSTALLCHECK=\"1\" Reboot=\"ReallySuppress\" "
                + $"INSTALLDIR=\"{installDir}\"", _machine.CopiedLog(setup.SetupRunner.LogFile));

            // Exactly one usage report goes out; it carries ud=0 here and ud=1 in the update test
            // below.
            var report = Assert.Single(_machine.WebRequestSender.Urls);
            Assert.Contains("version=5.3.0.1", report);
            Assert.Contains("ud=0", report);
        }

        [Fact]
        public void VerySilentUpdate_OfAnOlderVersion_ReplacesIt_UpdatesPrintersAndAddsTheOnesItLost()
        {
            InstalledProductsFolder.Install(ProjectConstants.ProductStrings.UpgradeCodeGuidPDFCreator, "PDFCreator", "5.0.0.7");
            _machine.PlacePrinterHelperDll();
            // the removal of the old version takes the printers with it; the new one brings back "PDFCreator"
            _machine.Printers = new TestPrinters(new[] { "PDFCreator", "Invoices" }, new[] { "PDFCreator" });
            var setup = _machine.Compose("PDFCreator");
            var actions = new List<string>();
            setup.SetupRunner.CurrentActionChanged += (sender, action) => actions.Add(action);

            var exitReason = _machine.Run(setup, new TestLauncher(), "/VerySilent", "/Dir=" + _machine.InstallDir);

            Assert.Equal(ExitReason.Success, exitReason);
            Assert.Equal(new Version(5, 3, 0, 1), TestMachine.InstalledProducts().Single().ProductVersion);
            // The runner's own update message comes first, then the package's five actions, then
            // the printer step.
            Assert.Equal(new[] { "Updating existing installation of PDFCreator Free", "CostFinalize", "RemoveExistingProducts",
                "InstallFiles", "RegisterProduct", "InstallFinalize", "Installing printer" }, actions);
            var setupLog = _machine.CopiedLog(setup.LoggingHelper.LogFilename);
            Assert.Contains("updateprinter" + Environment.NewLine + "-portapplication=", setupLog);
            // Invoices was present before the update and missing after it, so the setup adds it
            // back after updating the PDFCreator printer.
            Assert.Contains("addprinter" + Environment.NewLine + "-name=Invoices", setupLog);
            Assert.Contains("ud=1", Assert.Single(_machine.WebRequestSender.Urls));
        }

        [Fact]
        public void VerySilentInstall_OfAMissingOrBrokenPackage_EndsInGenericMsiError()
        {
            // No file exists at this path, so the package cannot be opened and the installer
            // returns an error.
            _machine.Files.MsiFilePath = Path.Combine(_machine.Folder, "PDFCreator_x64.msi");

            var exitReason = _machine.Run(_machine.Compose("PDFCreator"), new TestLauncher(), "/VerySilent", "/Dir=" + _machine.InstallDir);

            Assert.Equal(ExitReason.GenericMsiError, exitReason);
            Assert.Empty(TestMachine.InstalledProducts());
        }

        [Fact]
        public void VerySilentInstall_OfALicensedEdition_StopsAtTheLicenceCheck()
        {
            // The licence check stops the setup before the installer runs, so the store stays
            // empty; exactly one web request is recorded.
            var exitReason = _machine.Run(_machine.Compose("PDFCreator Professional"), new TestLauncher(),
                "/VerySilent", "/Dir=" + _machine.InstallDir, "/LicenseKey=ABCDE-FGHIJ-KLMNO-PQRST-UVWXY");

            Assert.Equal(ExitReason.LicenseCheckFailed, exitReason);
            Assert.Empty(TestMachine.InstalledProducts());
            Assert.Single(_machine.WebRequestSender.Urls);
        }

        [Fact]
        public void InteractiveStart_HandsTheCommandLineToTheWizard_AndInstallsNothingItself()
        {
            var launcher = new TestLauncher();

            // Without /VerySilent the workflow opens the launcher, which here only keeps the
            // UserInput built from /Dir and /Lang and returns Success.
            var exitReason = _machine.Run(_machine.Compose("PDFCreator"), launcher, "/Dir=" + _machine.InstallDir, "/Lang=de");

            Assert.Equal(ExitReason.Success, exitReason);
            Assert.Equal((_machine.InstallDir, "de"), (launcher.UserInput.InstallDirectory, launcher.UserInput.LanguageIso2LetterCode));
            Assert.Empty(TestMachine.InstalledProducts());
            Assert.Single(_machine.WebRequestSender.Urls);
        }
    }
}
