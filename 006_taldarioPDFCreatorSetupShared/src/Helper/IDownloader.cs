using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Downloads over HTTP; every failure, a cancelled download included, is a WebException.
    /// </summary>
    public interface IDownloader
    {
        Task<string> DownloadStringAsync(string url);

        Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressPercent);
    }
}
