/*
 * Hosts used by the GUI tests, each keeping what the code under test did in public lists or
 * dictionaries for the assertions. Overlay is the centre. Its InteractionRequest and
 * InteractionInvoker both route to Show, which records every interaction. Show answers a message
 * by running a real MessageViewModel and pressing the button picked by the Button delegate, and
 * hands any other interaction to the Answer delegate. TestDownloader writes its File text to the
 * real target path, so hash checks work on actual bytes. TestVersion fixes the local version at
 * 5.2.0.100.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using SystemInterface;
using SystemInterface.Diagnostics;
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;
using taldario.Obsidian;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace Setup.Tests.GUI
{
    /// <summary>
    /// Hosts replaced for the GUI tests: processes, directories, registry, the installer and the
    /// windows that show interactions.
    /// </summary>
    internal class ProcessRecorder : IProcessStarter, IProcess
    {
        /// <summary>
        /// The recorder is returned as the started process, with exit code 0 and a WaitForExit that
        /// returns at once, so a caller waiting on a started setup continues immediately.
        /// </summary>
        public List<string> Started { get; } = new List<string>();
        public int ExitCode => 0;
        public void WaitForExit() { }

        /// <summary>
        /// Forwards to the string overload so both entry points record the same "file arguments"
        /// line.
        /// </summary>
        public IProcess StartWithSameElevation(ProcessStartInfo startInfo) => StartWithSameElevation(startInfo.FileName, startInfo.Arguments);

        public IProcess StartWithSameElevation(string file, string arguments)
        {
            // Always joined with one space, so an empty argument string leaves a trailing space in
            // the record.
            Started.Add(file + " " + arguments);
            return this;
        }

        /// <summary>
        /// Unelevated starts, such as opened URLs, are recorded as given, without an added space.
        /// </summary>
        public void StartUnelevated(string fileOrUrl) => Started.Add(fileOrUrl);
    }

    /// <summary>
    /// Writing below /denied fails as it does without access rights (root can write anywhere here).
    /// </summary>
    internal class TestDirectory : IDirectory
    {
        public List<string> Created { get; } = new List<string>();

        public void CreateDirectory(string path)
        {
            // A plain prefix test, so "/deniedX" throws as well; any other path is recorded as
            // created.
            if (path.StartsWith("/denied"))
                throw new UnauthorizedAccessException(path);
            Created.Add(path);
        }

        /// <summary>
        /// List.Remove drops only the first equal entry; an unknown path is ignored.
        /// </summary>
        public void Delete(string path) => Created.Remove(path);
    }

    internal class TestArchitectTool : IPdfArchitectTool
    {
        public bool LatestInstalled { get; set; }
        /// <summary>
        /// Stays null until SetCmpValues runs, which lets tests see whether parameters were handed
        /// over at all.
        /// </summary>
        public PdfArchitectParameters CmpValues { get; private set; }
        public int PdfArchitectMajorVersion => 9;
        public bool LatestVersionIsInstalled() => LatestInstalled;
        public void CopyAndInstallInBackground(UserInput userInput) { }
        public string CopyInstallerToInstallDir(UserInput userInput) => "";
        public void SetCmpValues(PdfArchitectParameters parameters) => CmpValues = parameters;
    }

    internal class TestRegistry : IRegistry
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        /// <summary>
        /// Keys join key name and value name with a backslash, so a value is found only through the
        /// same pair; missing pairs give the caller's default.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue) => Values.GetValueOrDefault(keyName + "\\" + valueName, defaultValue);
        public void SetValue(string keyName, string valueName, object value) => Values[keyName + "\\" + valueName] = value;
    }

    internal class TestVersion : IPDFCreatorVersionHelper
    {
        private static readonly Version Version = new Version(5, 2, 0, 100);
        public Version GetApplicationVersion() => Version;
        public string FormatWithTwoDigits() => Version.ToString(2);
        public string FormatWithThreeDigits() => Version.ToString(3);
        public string FormatWithBuildNumber() => "v" + Version;
    }

    internal class TestSetupRunner : ISetupRunner
    {
        /// <summary>
        /// Defaults to a successful install with exit code 0; MsiErrorCode always reflects the
        /// current Result.
        /// </summary>
        public InstallResult Result { get; set; } = new InstallResult(0, ExitReason.Success, SetupResult.Success);
        public string VersionString => "5.2.0.100";
        public string LogFile => "msi.log";
        public int MsiErrorCode => Result.ExitCode;
        public event EventHandler<ProgressEventArgs> ProgressPercentageChanged;
        public event EventHandler<string> CurrentActionChanged;
        public void InitSetup() { }

        public Task<InstallResult> RunInstall(UserInput userInput)
        {
            // Both events fire synchronously, one action text and 40 of 100, before the preset
            // result is returned.
            CurrentActionChanged?.Invoke(this, "Copying files");
            ProgressPercentageChanged?.Invoke(this, new ProgressEventArgs(40, 100));
            return Task.FromResult(Result);
        }
    }

    /// <summary>
    /// The update info and the setup file as if downloaded; a null file fails like the network.
    /// </summary>
    internal class TestDownloader : IDownloader
    {
        public string UpdateInfo { get; set; } = "";
        public string File { get; set; } = "new setup";

        /// <summary>
        /// Every URL gets the same UpdateInfo.
        /// </summary>
        public Task<string> DownloadStringAsync(string url) => Task.FromResult(UpdateInfo);

        public Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressPercent)
        {
            // A null File fails the way a network error would, before any file is written.
            if (File == null)
                throw new WebException("offline");
            // Fully qualified because the File property hides System.IO.File inside this class.
            System.IO.File.WriteAllText(targetFile, File);
            // Reports 100 once, with no intermediate progress.
            progressPercent(100);
            return Task.CompletedTask;
        }
    }

    internal class TestEnvironment : IEnvironment
    {
        /// <summary>
        /// A quoted program path followed by /Lang=de; the update test expects only the switch to
        /// be passed on.
        /// </summary>
        public string CommandLine => "\"C:\\Program Files\\setup.exe\" /Lang=de";
        /// <summary>
        /// Settable so a test can pick the Windows build; defaults to build 22621.
        /// </summary>
        public OperatingSystem OSVersion { get; set; } = new OperatingSystem(PlatformID.Win32NT, new Version(10, 0, 22621, 0));
        public void Exit(int exitCode) { }
    }

    /// <summary>
    /// The overlay host: each raised message goes to a real MessageViewModel, where the test's
    /// button is pressed; other interactions are recorded and answered by Answer.
    /// </summary>
    internal class Overlay
    {
        public TranslationUpdater Translations { get; } = new TranslationUpdater(new TranslationFactory());

        public Overlay()
        {
            // Both entry points go through Show; the invoker's handler blocks on Wait, so a
            // synchronous caller has its answer before it continues.
            Request.SetHandler(Show);
            Invoker.SetHandler(i => Show(i).Wait());
        }

        public InteractionRequest Request { get; } = new InteractionRequest();
        public InteractionInvoker Invoker { get; } = new InteractionInvoker();
        public List<IInteraction> Shown { get; } = new List<IInteraction>();
        /// <summary>
        /// Picks which of the message view model's commands is pressed; the left button by default.
        /// </summary>
        public Func<MessageViewModel, DelegateCommand> Button { get; set; } = vm => vm.LeftButtonCommand;
        /// <summary>
        /// Defaults to completing at once and leaving the interaction as it was raised.
        /// </summary>
        public Func<IInteraction, Task> Answer { get; set; } = i => Task.CompletedTask;

        /// <summary>
        /// The most recent message, or null when none was shown.
        /// </summary>
        public MessageInteraction LastMessage => Shown.FindLast(i => i is MessageInteraction) as MessageInteraction;

        private Task Show(IInteraction interaction)
        {
            // Recorded before answering, so Shown holds the interaction even if its answer fails.
            Shown.Add(interaction);
            if (!(interaction is MessageInteraction message))
                return Answer(interaction);

            var viewModel = new MessageViewModel(Translations);
            var finished = viewModel.HandleInteraction(message);
            // The button is pressed only after HandleInteraction, and its task is returned so the
            // caller awaits the view model's answer.
            Button(viewModel).Execute(null);
            return finished;
        }
    }
}
