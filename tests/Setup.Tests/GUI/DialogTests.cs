/*
 * Drives the setup's dialog view models through the Overlay host. Message tests press one button
 * on a real MessageViewModel and read the response. Update tests run the real UpdateManager with
 * the faked downloader, process recorder and environment. CheckForUpdate makes the overlay answer
 * each non-message interaction with a real UpdateDownloadViewModel whose Download command is
 * executed. The offer, the hash check, the message and the started setup can then all be asserted.
 * xUnit builds a new class instance per test case, so every field starts fresh.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SystemWrapper.IO;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.GUI
{
    public class DialogTests
    {
        private readonly Overlay _overlay = new Overlay();
        private readonly ProcessRecorder _processes = new ProcessRecorder();
        private readonly TestDownloader _downloader = new TestDownloader();
        private readonly TestEnvironment _environment = new TestEnvironment();
        /// <summary>
        /// Assigned only inside the overlay's Answer, so it stays null unless a download dialog was
        /// shown; tests read it only where one is expected.
        /// </summary>
        private UpdateDownloadViewModel _download;

        [Theory]
        [InlineData(MessageOptions.OK, "left", MessageResponse.OK)]
        [InlineData(MessageOptions.YesNo, "right", MessageResponse.No)]
        [InlineData(MessageOptions.YesNoCancel, "middle", MessageResponse.No)]
        [InlineData(MessageOptions.YesNoCancel, "right", MessageResponse.Cancel)]
        [InlineData(MessageOptions.RetryCancel, "left", MessageResponse.Retry)]
        [InlineData(MessageOptions.MoreInfoCancel, "left", MessageResponse.MoreInfo)]
        [InlineData(MessageOptions.YesNo, "cancel", MessageResponse.Cancel)]
        public async Task Message_EachButtonAnswersForItsButtonSet(MessageOptions options, string button, MessageResponse response)
        {
            // Maps the button name to a command; any name other than left, middle or right falls
            // through to CancelCommand, which is how the "cancel" row gets Cancel from a YesNo
            // dialog.
            _overlay.Button = vm => button == "left" ? vm.LeftButtonCommand : button == "middle" ? vm.MiddleButtonCommand
                : button == "right" ? vm.RightButtonCommand : vm.CancelCommand;

            // The overlay presses the chosen button before this task completes, so Response is
            // already set when the await returns.
            var message = await _overlay.Request.RaiseAsync(new MessageInteraction("text", options, MessageIcon.Question));

            Assert.Equal(response, message.Response);
        }

        /// <summary>
        /// The update is offered in the real download dialog, whose Download button the user presses.
        /// </summary>
        private async Task<bool> CheckForUpdate(string onlineVersion, string fileHash)
        {
            // Update info in the sectioned key=value form the manager reads; only the version and
            // the expected hash change between tests.
            _downloader.UpdateInfo = $"[PDFCreator]\nVersion={onlineVersion}\nDownloadUrl=https://download.example/setup.exe\nFileHash={fileHash}";
            _overlay.Answer = async interaction =>
            {
                // A new view model per shown interaction, with real file, path and hash helpers,
                // so the setup file is really written and its MD5 really compared with FileHash.
                _download = new UpdateDownloadViewModel(_overlay.Translations, new FileWrap(), _downloader, new PathWrap(), new HashHelper());
                var finished = _download.HandleInteraction((UpdateDownloadInteraction)interaction);
                await _download.DownloadCommand.ExecuteAsync(null);
                // If the dialog is still open once the download command returns, cancelling closes
                // it, so awaiting finished cannot hang the test.
                if (!finished.IsCompleted)
                    _download.CancelCommand.Execute(null);
                await finished;
            };
            var updateManager = new UpdateManager(EditionHelper.GetEditionProperties("PDFCreator"), new TestVersion(), _overlay.Request,
                _processes, _environment, _downloader);

            return await updateManager.CheckAndMaybeInstallUpdate(CancellationToken.None);
        }

        /// <summary>
        /// Uppercase hex MD5 of the UTF-8 text, the same bytes TestDownloader writes when File
        /// holds that text.
        /// </summary>
        private static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));

        [Theory]
        [InlineData(22621, false)]
        [InlineData(26100, true)]
        public async Task Update_ANewerVersionIsOfferedDownloadedAndStarted_WithAHintOnUntestedWindows(int windowsBuild, bool hint)
        {
            // Build 22621 is expected to give no extended hint, 26100 to give one.
            _environment.OSVersion = new OperatingSystem(PlatformID.Win32NT, new Version(10, 0, windowsBuild, 0));

            var started = await CheckForUpdate("5.3.0", Md5("new setup"));

            var interaction = (UpdateDownloadInteraction)Assert.Single(_overlay.Shown);
            Assert.Equal((true, "5.3.0", hint), (started, interaction.OnlineVersion, interaction.ShowExtendedUpdateHint));
            Assert.Equal(hint, _download.UpdateMessage.StartsWith(new UpdateDownloadTranslation().UpdateHintLatestWindows));
            // The recorder joins file and arguments with a space; " /Lang=de" is the part of
            // TestEnvironment's command line after the quoted executable, so the new setup gets
            // the original switches.
            Assert.Equal(interaction.TempSetupPath + " /Lang=de", Assert.Single(_processes.Started));
            Assert.Equal("new setup", File.ReadAllText(interaction.TempSetupPath));
            // The downloaded setup is a real temporary file, so it is removed after the checks.
            File.Delete(interaction.TempSetupPath);
        }

        [Fact]
        public async Task Update_IsNotOfferedWhenUpToDate()
        {
            Assert.False(await CheckForUpdate("5.2.0.100", Md5("new setup")));
            Assert.Empty(_overlay.Shown);
        }

        [Theory]
        [InlineData("new setup", "0000")]
        [InlineData(null, "")]
        public async Task Update_AFailedDownloadIsReportedAndNothingStarts(string file, string fileHash)
        {
            // A null file makes the downloader throw WebException; the other row downloads "new
            // setup" but expects a hash that is not its MD5.
            _downloader.File = file;

            Assert.False(await CheckForUpdate("6.0", fileHash));

            Assert.Equal(new UpdateDownloadTranslation().DownloadFailed, _download.UpdateMessage);
            Assert.Empty(_processes.Started);
            Assert.False(((UpdateDownloadInteraction)_overlay.Shown[0]).Success);
        }
    }
}
