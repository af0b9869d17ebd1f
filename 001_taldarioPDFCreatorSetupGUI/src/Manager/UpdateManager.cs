/*
 * Checks online for a newer setup and, once the user agrees through an interaction, starts the
 * downloaded setup as a new process. CheckAndMaybeInstallUpdate returns false when no update info
 * URL is configured, no newer version is found, cancellation was requested before the prompt, the
 * interaction reports no success, or the process fails to start. It returns true only after the
 * new setup has been launched. The interaction carries the download URL, MD5 hash and online
 * version, plus a flag for Windows versions newer than the latest tested one.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using ProjectConstants;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Manager
{
    public class UpdateManager : IUpdateManager
    {
        private readonly IEditionProperties _editionProperties;
        private readonly IPDFCreatorVersionHelper _pdfCreatorVersionHelper;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IProcessStarter _processStarter;
        private readonly SystemInterface.IEnvironment _environment;
        private readonly IDownloader _downloader;

        public UpdateManager(IEditionProperties editionProperties, IPDFCreatorVersionHelper pdfCreatorVersionHelper, IInteractionRequest interactionRequest, IProcessStarter processStarter, SystemInterface.IEnvironment environment, IDownloader downloader    )
        {
            _editionProperties = editionProperties;
            _pdfCreatorVersionHelper = pdfCreatorVersionHelper;
            _interactionRequest = interactionRequest;
            _processStarter = processStarter;
            _environment = environment;
            _downloader = downloader;
        }

        public async Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken)
        {
            // An empty update info URL turns update checking off for this edition.
            if (_editionProperties.UpdateInfoUrl.Length == 0)
                return false;

            var currentVersion = _pdfCreatorVersionHelper.GetApplicationVersion();
            var onlineUpdate = new OnlineUpdate(_downloader);
            if (!await onlineUpdate.NewVersionIsAvailable(currentVersion, _editionProperties.UpdateInfoUrl, _editionProperties.UpdateInfoUrlSectionname))
                return false;

            var interaction = new UpdateDownloadInteraction
            {
                Url = onlineUpdate.DownloadUrl,
                Md5Hash = onlineUpdate.FileHash,
                OnlineVersion = onlineUpdate.OnlineVersion.ToString(),
                ShowExtendedUpdateHint = IsNotTestedOnCurrentWindows()
            };

            // The token is checked only here, just before the user is prompted.
            if (cancellationToken.IsCancellationRequested)
                return false;

            // Success and TempSetupPath are read back from the interaction after the raised
            // request completes.
            await _interactionRequest.RaiseAsync(interaction);

            if (!interaction.Success)
                return false;

            // The new installer receives the arguments of _environment.CommandLine, without the
            // program path (quoted or not) in front of them.
            var commandLine = _environment.CommandLine;
            // For "\"C:\s.exe\" /SILENT" the closing quote is at index 9, so arguments start at 10
            // and trim to "/SILENT". For an unquoted "s.exe" with no space, IndexOf returns -1,
            // the start becomes 0 and the arguments are empty.
            var argumentsStart = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) + 1 : commandLine.IndexOf(' ') + 1;
            if (!StartSetup(interaction.TempSetupPath, argumentsStart > 0 ? commandLine.Substring(argumentsStart).Trim() : ""))
                return false;

            return true;
        }

        private bool IsNotTestedOnCurrentWindows()
        {
            // CompareTo greater than zero means the running Windows version is strictly newer than
            // the latest tested one; an equal version gives false.
            return _environment.OSVersion.Version.CompareTo(WindowsInformation.LatestTestedWindowsVersion) > 0;
        }

        /// <summary>
        /// Any exception from starting the process becomes false. The started process is not waited
        /// for.
        /// </summary>
        private bool StartSetup(string pdfcreatorSetupFilename, string args)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    CreateNoWindow = false,
                    UseShellExecute = false,
                    FileName = pdfcreatorSetupFilename,
                    Arguments = args
                };

                _processStarter.StartWithSameElevation(startInfo);
            }
            catch { return false; }
            return true;
        }
    }
}
