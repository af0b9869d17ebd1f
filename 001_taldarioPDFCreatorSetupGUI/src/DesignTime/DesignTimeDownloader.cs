/*
 * Downloader that uses no network. String downloads finish at once with an empty string; file
 * downloads finish at once without writing the target, checking the token or calling the progress
 * callback.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeDownloader : IDownloader
    {
        public Task<string> DownloadStringAsync(string url)
        {
            return Task.FromResult("");
        }

        public Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressAction = null)
        {
            return Task.CompletedTask;
        }
    }
}
