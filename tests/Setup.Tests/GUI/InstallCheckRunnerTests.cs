/*
 * Checks the install report sent when the setup ends. Run puts a result into the shared setup
 * status. It then runs an InstallCheckRunner with the fake sender, registry and architect tool. It
 * returns the URL the runner requested, or null if nothing was sent. Parameter picks one decoded
 * query value out of that URL. The tests compare these values, the parameters given to the
 * architect tool and the id written to the registry.
 */
using System;
using System.Linq;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.GUI
{
    public class InstallCheckRunnerTests
    {
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        private readonly TestArchitectTool _architectTool = new TestArchitectTool();
        private readonly TestRegistry _registry = new TestRegistry();
        private readonly Sender _sender = new Sender();
        private readonly UserInput _userInput = new UserInput { LanguageIso2LetterCode = "de", HotFolderIsSelected = false, SetupMode = SetupMode.VerySilent };

        /// <summary>
        /// One object serves as web sender and machine info source; it remembers the last requested
        /// URL and answers every request with the same body whose beaconId is b-42.
        /// </summary>
        private class Sender : IWebRequestSender, IMachineInfoHelper
        {
            public string Url { get; private set; }

            public WebRequestResult SendRequest(string url, ProxyInfo proxy)
            {
                Url = url;
                return new WebRequestResult { ResponseBody = "{\"beaconId\": \"b-42\"}" };
            }

            /// <summary>
            /// Fixed machine answers; the machine id is expected back as the "m" parameter.
            /// </summary>
            public Version GetInstalledPdfArchitectVersion() => null;
            public string GetWindowsVersionString() => "10.0.22621.0";
            public string GetInstalledDotNetSoftwareFrameworks() => "";
            public string GetMachineId() => "machine-1";
        }

        private string Run(SetupResult result, bool completed, ExitReason exitReason)
        {
            _status.Status.Result = result;
            _status.Status.IsCompleted = completed;
            _status.Status.ExitReason = exitReason;
            // The status as it stands at the end of the workflow, with the result, completion flag
            // and exit reason chosen by each test.
            _status.Status.CurrentStep = WorkflowStep.FinalStep;
            var runner = new InstallCheckRunner(_status, EditionHelper.GetEditionProperties("PDFCreator"), new TestVersion(), _architectTool,
                _sender, _registry, new InstallCheck(_sender));

            // The data is initialized before Run, in the order the runner is used here.
            runner.InitializeInstallCheckData();
            runner.Run(_userInput);
            // Null when the runner never called SendRequest.
            return _sender.Url;
        }

        private static string Parameter(string url, string name) =>
            url.Split('?', '&').Select(p => p.Split('=')).Where(p => p[0] == name).Select(p => Uri.UnescapeDataString(p[1])).SingleOrDefault();

        [Fact]
        public void Run_SendsTheReportAndWritesTheReturnedInstallId()
        {
            var url = Run(SetupResult.Success, true, ExitReason.Success);

            // Version from TestVersion and language "de" from _userInput.
            Assert.Equal(("1", "5.2.0.100", "de", "2"), (Parameter(url, "product"), Parameter(url, "version"), Parameter(url, "lang"), Parameter(url, "i")));
            // The hot folder is deselected in _userInput, so the expected component list holds
            // only the other two.
            Assert.Equal(("PDFARCHITECT,IMAGES2PDF", "100", "machine-1"), (Parameter(url, "f"), Parameter(url, "q"), Parameter(url, "m")));
            // Key2 is built from the beacon id the fake sender returned, with a pdfc_ prefix.
            Assert.Equal(("pdfc_b-42", "pdfcreator_install"), (_architectTool.CmpValues.Key2, _architectTool.CmpValues.Key1));
            var uuid = Assert.Single(_registry.Values);
            // The same id is the only registry value, under a name ending in Parameters\key2.
            Assert.Equal(("pdfc_b-42", true), (uuid.Value, uuid.Key.EndsWith("Parameters\\key2")));
        }

        [Theory]
        [InlineData(SetupResult.Success, true, ExitReason.Success, "SUCCESS", null)]
        [InlineData(SetupResult.SuccessWithProblems, true, ExitReason.PrinterError, "SUCCESS_WPROB", null)]
        [InlineData(SetupResult.Failed, true, ExitReason.GenericMsiError, "FAILED", null)]
        [InlineData(SetupResult.Unknown, false, ExitReason.TerminalServerEditionIsRequired, "CANCELLED", "TerminalServer")]
        [InlineData(SetupResult.Unknown, false, ExitReason.InCompatibleProgramInstalled, "CANCELLED", "InCompatibleProgramInstalled")]
        public void Run_MapsTheSetupStatusToTheReportedStatusAndReason(SetupResult result, bool completed, ExitReason exitReason, string status, string reason)
        {
            var url = Run(result, completed, exitReason);

            Assert.Equal(status, Parameter(url, "o"));
            Assert.Equal(reason, Parameter(url, "t"));
        }

        [Fact]
        public void Run_SendsNothingWhenTheSameOrAHigherVersionIsInstalled()
        {
            // A same-or-higher install means no request is sent and no parameters reach the
            // architect tool.
            Assert.Null(Run(SetupResult.Unknown, false, ExitReason.SameOrHigherVersionInstalled));
            Assert.Null(_architectTool.CmpValues);
        }
    }
}
