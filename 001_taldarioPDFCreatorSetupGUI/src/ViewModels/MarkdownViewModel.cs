/*
 * Two overlay view models. One shows markdown and only closes. The other downloads an update
 * setup, checks it and reports the result. The markdown model raises InteractionChanged whenever a
 * new interaction arrives. The update model shows a header and message built from the interaction,
 * downloads to a temporary file while updating Progress, compares the file's MD5 hash with the
 * expected one, and writes Success and TempSetupPath back into the interaction before finishing
 * it. Cancel finishes the interaction with Success false.
 */
using taldario.Obsidian;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Translations;
using System;
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public class MarkdownViewModel : OverlayViewModelBase<ShowMarkdownInteraction, MarkdownViewTranslation>
    {
        public ICommand CloseCommand
        {
            get
            {
                // A new command is built on every read, and executing it just finishes the current
                // interaction.
                return new DelegateCommand(_ => FinishInteraction());
            }
        }

        /// <summary>
        /// Public event field that subscribers use to react when a new interaction object is
        /// assigned.
        /// </summary>
        public EventHandler InteractionChanged;

        public MarkdownViewModel(Shared.Translations.ITranslationUpdater translationUpdater) : base(translationUpdater)
        {
        }

        protected override void HandleInteractionObjectChanged()
        {
            InteractionChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string Title
        {
            get { return ""; }
        }
    }

    /// <summary>
    /// Download overlay for an update: executing DownloadCommand starts the download, and
    /// CancelCommand either declines the update or aborts a running download.
    /// </summary>
    public class UpdateDownloadViewModel : OverlayViewModelBase<UpdateDownloadInteraction, UpdateDownloadTranslation>
    {
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly SystemInterface.IO.IFile _file;
        private readonly Shared.Helper.IDownloader _downloader;
        private readonly SystemInterface.IO.IPath _path;
        private readonly Shared.Helper.IHashHelper _hashHelper;
        private int _progress;
        private string _cancelButtonText;
        /// <summary>
        /// Replaced by each DownloadExecute run, so a cancel from an earlier run does not affect
        /// the next one; CancelExecute cancels whichever source is current.
        /// </summary>
        private System.Threading.CancellationTokenSource _downloadCancellationTokenSource = new System.Threading.CancellationTokenSource();

        public ExclusiveAsyncCommand DownloadCommand { get; }
        /// <summary>
        /// DownloadCommand is exclusive on this lock, so a second download cannot start while one
        /// is running.
        /// </summary>
        private readonly Lock _commandLock = new Lock();
        public ICommand CancelCommand { get; }

        public UpdateDownloadViewModel(Shared.Translations.ITranslationUpdater translationUpdater, SystemInterface.IO.IFile file, Shared.Helper.IDownloader downloader, SystemInterface.IO.IPath path, Shared.Helper.IHashHelper hashHelper) : base(translationUpdater)
        {
            _file = file;
            _downloader = downloader;
            _path = path;
            _hashHelper = hashHelper;
            // Before any download starts, the cancel button reads as "No", that is, declining the
            // update; DownloadExecute switches it to "Cancel".
            CancelButtonText = Translation.No;
            CancelCommand = new DelegateCommand(CancelExecute);
            DownloadCommand = new ExclusiveAsyncCommand(DownloadExecute, _commandLock);
        }

        protected override void HandleInteractionObjectChanged()
        {
            // Rebuilds the texts for each new interaction: the extended hint comes first, followed
            // by two line breaks, and only when the interaction asks for it.
            UpdateHeader = Translation.GetUpdateHeader(Interaction.OnlineVersion);
            UpdateMessage = "";
            if (Interaction.ShowExtendedUpdateHint)
            {
                UpdateMessage = Translation.UpdateHintLatestWindows + Environment.NewLine + Environment.NewLine;
            }
            UpdateMessage += Translation.UpdateAvailable;
            // UpdateHeader is an auto-property with no notification of its own, so the change is
            // raised here; UpdateMessage notifies through its setter.
            RaisePropertyChanged(nameof(UpdateHeader));
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(nameof(Progress));
            }
        }

        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set
            {
                _cancelButtonText = value;
                RaisePropertyChanged(nameof(CancelButtonText));
            }
        }

        public string UpdateHeader { get; private set; }

        private string _updateMessage;
        public string UpdateMessage
        {
            get { return _updateMessage; }
            set
            {
                _updateMessage = value;
                RaisePropertyChanged(nameof(UpdateMessage));
            }
        }

        private void CancelExecute(object obj)
        {
            _logger.Info("Cancelling download");
            // Cancelling the token makes a running download stop, and the catch block in
            // DownloadExecute then skips the failure message because the overlay is already closed
            // here.
            _downloadCancellationTokenSource.Cancel();
            Interaction.Success = false;
            FinishInteraction();
        }

        private async System.Threading.Tasks.Task DownloadExecute(object o)
        {
            _logger.Info("Starting download");

            CancelButtonText = Translation.Cancel;
            _downloadCancellationTokenSource = new System.Threading.CancellationTokenSource();
            // The download goes to a fresh temporary file, which is deleted again on hash mismatch
            // or on a WebException.
            var tempSetupFilename = _path.GetTempFileName();
            _logger.Info("Download filename is {0}", tempSetupFilename);

            try
            {
                await _downloader.DownloadFileAsync
                    (Interaction.Url, tempSetupFilename, _downloadCancellationTokenSource.Token,
                        progress => { Progress = progress; });

                _logger.Info("Download completed");

                // Hashes are compared case-insensitively, so an upper-case and a lower-case hex
                // string of the same digest match.
                if (string.Compare(
                        _hashHelper.GetMd5FileHash(tempSetupFilename),
                        Interaction.Md5Hash,
                        StringComparison.InvariantCultureIgnoreCase
                    ) != 0)
                {
                    _logger.Warn("The MD5 hashes do not match!");
                    // On a mismatch the interaction stays open, showing the failure text with a
                    // "No" button and zero progress, so the user can retry or close.
                    ShowDownloadFailed();
                    TryDeleteTempFile(tempSetupFilename);
                }
                else
                {
                    // Only a verified file is handed on: the interaction carries the temp path and
                    // Success true.
                    Interaction.Success = true;
                    Interaction.TempSetupPath = tempSetupFilename;
                    FinishInteraction();
                }
            }
            catch (System.Net.WebException ex)
            {
                _logger.Warn(ex, "Error while downloading file");

                TryDeleteTempFile(tempSetupFilename);
                // A cancelled download also ends up here, but the overlay has already been closed
                // by CancelExecute, so the failure text is shown only for real network errors.
                if (!_downloadCancellationTokenSource.IsCancellationRequested)
                {
                    ShowDownloadFailed();
                }
            }
        }

        /// <summary>
        /// Resets the overlay to its pre-download state, with the failure text as the message.
        /// </summary>
        private void ShowDownloadFailed()
        {
            UpdateMessage = Translation.DownloadFailed;
            CancelButtonText = Translation.No;
            Progress = 0;
        }

        /// <summary>
        /// Swallows every delete error and only logs it, so cleanup never hides the download
        /// outcome.
        /// </summary>
        private void TryDeleteTempFile(string path)
        {
            try
            {
                _logger.Warn("Deleting temporary file {0}", path);
                _file.Delete(path);
            }
            catch
            {
                _logger.Warn("Could not delete temporary file {0}", path);
            }
        }

        public override string Title
        {
            get { return ""; }
        }
    }
}
