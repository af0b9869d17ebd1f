/*
 * Checks how SetupRunner.RunInstall turns the Windows Installer exit code and the printer outcome
 * into its result, using an installer that completes as soon as it starts. It also checks that
 * printers and PDF Architect are handled only when the result is not Failed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using Translatable;
using Xunit;

namespace Setup.Tests.EndToEnd
{
    public class SetupRunnerTests
    {
        /// <summary>
        /// Per the rows, 0 and 3010 count as installed, 3010 and a printer failure both give
        /// SuccessWithProblems, and 1638 and 1603 fail with their own exit reasons.
        /// </summary>
        [Theory]
        [InlineData(0, true, ExitReason.Success, SetupResult.Success)]
        [InlineData(3010, true, ExitReason.Success, SetupResult.SuccessWithProblems)]
        [InlineData(0, false, ExitReason.PrinterError, SetupResult.SuccessWithProblems)]
        [InlineData(1638, true, ExitReason.SameOrHigherVersionInstalled, SetupResult.Failed)]
        [InlineData(1603, true, ExitReason.GenericMsiError, SetupResult.Failed)]
        public async Task RunInstall_ResultFollowsMsiExitCodeAndPrinters_AndOnlyAnInstalledProductGetsPrintersAndArchitect(
            int msiExitCode, bool printersInstalled, ExitReason exitReason, SetupResult setupResult)
        {
            var printerInstaller = new TestPrinterInstaller(printersInstalled);
            var architect = new RecordingArchitectTool();
            var setupRunner = new SetupRunner(new FinishedWixSharpSetup(msiExitCode), new SetupParamsHelper(), printerInstaller,
                new TestPrinters(), architect, new FreeEditionProperties(null), new TranslationFactory());

            // With PDF Architect selected, the last assertion shows that a failed install alone
            // keeps it from being installed.
            var result = await setupRunner.RunInstall(new UserInput { PdfArchitectIsSelected = true });

            // Comparing one tuple checks exit code, reason and result together and shows all three
            // on a mismatch.
            Assert.Equal((msiExitCode, exitReason, setupResult), (result.ExitCode, result.ExitReason, result.SetupResult));
            var productInstalled = setupResult != SetupResult.Failed;
            Assert.Equal(productInstalled, printerInstaller.Ran);
            Assert.Equal(productInstalled, architect.InstalledWith != null);
        }

        /// <summary>
        /// Windows Installer finishing at once with the given exit code.
        /// </summary>
        private class FinishedWixSharpSetup : IWixSharpSetup
        {
            public FinishedWixSharpSetup(int msiErrorCode) => MsiErrorCode = msiErrorCode;

            public bool IsCurrentlyInstalled { get; set; }
            public string CurrentActionName => "";
            public int ProgressCurrentPosition => 1;
            public int ProgressTotal => 1;
            public string ProductVersion => "5.3.0.1";
            public string LogFile => "";
            public int MsiErrorCode { get; }
            public void InitSetup() { }
            /// <summary>
            /// Raises SetupComplete before returning, so the runner sees a finished install with
            /// MsiErrorCode right away.
            /// </summary>
            public void StartInstall(string msiParams) => SetupComplete?.Invoke(this, EventArgs.Empty);

            /// <summary>
            /// Handlers are dropped, so these events never reach the runner.
            /// </summary>
            public event EventHandler ActionStarted { add { } remove { } }
            public event EventHandler ProgressChanged { add { } remove { } }
            public event EventHandler SetupComplete;
        }

        private class TestPrinterInstaller : IPrinterInstaller
        {
            private readonly bool _succeeds;

            public TestPrinterInstaller(bool succeeds) => _succeeds = succeeds;

            public bool Ran { get; private set; }

            public Task<bool> InstallOrUpdatePrinterIfRequired(string installDir, IEnumerable<string> missingPrinters)
            {
                Ran = true;
                return Task.FromResult(_succeeds);
            }

            /// <summary>
            /// Throws so the test fails if RunInstall adds printers one by one instead of going
            /// through InstallOrUpdatePrinterIfRequired.
            /// </summary>
            public Task<bool> AddPrinter(string printerHelperExe, string printerName) => throw new NotSupportedException();
        }
    }
}
