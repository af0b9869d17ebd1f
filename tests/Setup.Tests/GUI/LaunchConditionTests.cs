/*
 * Runs three setup launch conditions against a single Machine object that answers every
 * installed-program, MSI, legacy-installer and terminal-server query. The Overlay acts as the
 * dialog host. Each test sets the machine's answers and calls CheckCondition with or without user
 * interaction. It then compares the returned exit reason with the one kept in the shared
 * SetupStatusProvider and with the dialogs the overlay recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Commands;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.Shared.Helper;
using Translatable;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests.GUI
{
    public class LaunchConditionTests
    {
        private readonly Overlay _overlay = new Overlay();
        private readonly SetupStatusProvider _status = new SetupStatusProvider();
        private readonly Machine _machine = new Machine();

        /// <summary>
        /// The same instance is passed for several constructor arguments, so one set of properties
        /// controls all queries.
        /// </summary>
        private class Machine : IInnoSetupHelper, IMsiHelper, IInstalledProgramsHelper, ITerminalServerDetection
        {
            public bool InnoSetupInstall { get; set; }
            public Version MsiVersion { get; set; }
            public List<string> Msi { get; set; } = new List<string>();
            public List<string> InnoSetup { get; set; } = new List<string>();
            public bool TerminalServer { get; set; }
            /// <summary>
            /// Every uninstall key gets the same answer.
            /// </summary>
            public bool IsProductInstalled(string uninstallKey) => InnoSetupInstall;
            public Version GetInstalledVersion(Guid upgradeCodeGuid) => MsiVersion;
            /// <summary>
            /// Returns the configured lists whatever programs are asked for.
            /// </summary>
            public List<string> GetInstalledMsiPrograms(IEnumerable<Guid> programs, bool nameWithVersion) => Msi;
            public List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> programUninstallKeys) => InnoSetup;
            public bool IsTerminalServer() => TerminalServer;
            /// <summary>
            /// Always reports terminal server mode.
            /// </summary>
            public TerminalServerMode GetTerminalServerMode() => TerminalServerMode.TerminalServer;
        }

        [Theory]
        [InlineData(false, null, true, ExitReason.Success, false)]
        [InlineData(true, null, true, ExitReason.Success, true)]
        [InlineData(false, "5.1", true, ExitReason.Success, true)]
        [InlineData(false, "5.2.0.100", true, ExitReason.Success, false)]
        [InlineData(false, "5.3", true, ExitReason.HigherVersionInstalled, false)]
        [InlineData(false, "5.3", false, ExitReason.HigherVersionInstalled, false)]
        public void EditionUpdate_DecidesBetweenInstallUpdateAndStop(bool innoSetup, string installed, bool interactive, ExitReason exitReason, bool isUpdate)
        {
            _machine.InnoSetupInstall = innoSetup;
            _machine.MsiVersion = installed == null ? null : new Version(installed);
            var condition = new CheckEditionUpdateOrExitLaunchCondition(new TranslationFactory(), new TestVersion(), _status, _machine,
                _overlay.Invoker, _machine, EditionHelper.GetEditionProperties("PDFCreator"));

            Assert.Equal(exitReason, condition.CheckCondition(interactive));

            Assert.Equal(isUpdate, _status.Status.IsUpdate);
            Assert.Equal(exitReason, _status.Status.ExitReason);
            // A dialog is expected only in interactive mode and only when the condition stops the
            // setup.
            Assert.Equal(interactive && exitReason != ExitReason.Success, _overlay.Shown.Any());
        }

        [Theory]
        [InlineData(false, true, true, ExitReason.Success, false)]
        [InlineData(true, false, true, ExitReason.TerminalServerEditionIsRequired, false)]
        [InlineData(true, true, false, ExitReason.TerminalServerEditionIsRequired, false)]
        [InlineData(true, true, true, ExitReason.TerminalServerEditionIsRequired, true)]
        public void TerminalServer_StopsAndOffersTheTerminalServerEdition(bool terminalServer, bool interactive, bool yes, ExitReason exitReason, bool opened)
        {
            _machine.TerminalServer = terminalServer;
            // Left stands for yes, right for no.
            _overlay.Button = vm => yes ? vm.LeftButtonCommand : vm.RightButtonCommand;
            var processes = new ProcessRecorder();
            // The URL command gets the recorder, so an opened page shows up in Started.
            var condition = new DoNotInstallOnTerminalServerLaunchCondition(new TranslationFactory(), _machine, new UrlOpenCommand(processes), _status, _overlay.Invoker);

            Assert.Equal(exitReason, condition.CheckCondition(interactive));

            Assert.Equal(exitReason, _status.Status.ExitReason);
            Assert.Equal(terminalServer && interactive, _overlay.Shown.Any());
            // Opened pages reach the recorder through StartUnelevated, so the check looks at how
            // the URL ends.
            Assert.Equal(opened, processes.Started.Any(url => url.EndsWith("terminal-server-info")));
        }

        [Theory]
        [InlineData(new string[0], new string[0], ExitReason.Success, null)]
        [InlineData(new[] { "A" }, new[] { "B" }, ExitReason.InCompatibleProgramInstalled, "A\nB")]
        public void IncompatiblePrograms_StopTheSetupAndAreNamed(string[] msi, string[] innoSetup, ExitReason exitReason, string names)
        {
            _machine.Msi = msi.ToList();
            _machine.InnoSetup = innoSetup.ToList();
            var condition = new InCompatibleProgramIsInstalledLaunchCondition(new TranslationFactory(), _status, _overlay.Invoker, _machine,
                EditionHelper.GetEditionProperties("PDFCreator"));

            Assert.Equal(exitReason, condition.CheckCondition(true));

            Assert.Equal(exitReason, _status.Status.ExitReason);
            // LastMessage is null when nothing was shown, which matches the null expectation of
            // the empty row.
            Assert.Equal(names == null ? null : "The following programs are not compatible with PDFCreator Free:\n\n" + names + "\n\nPlease uninstall them first.",
                _overlay.LastMessage?.Text);
        }
    }
}
