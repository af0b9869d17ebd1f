/*
 * Downloads text and files through one shared HttpClient. It rethrows cancellations and HTTP, IO
 * or invalid-operation failures as WebException, so callers catch a single type. File downloads
 * stream the body to disk in 80 KB chunks and report whole-percent progress only when the server
 * sends a length.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class Downloader : IDownloader
    {
        private static readonly HttpClient HttpClient = new HttpClient();

        public Task<string> DownloadStringAsync(string url)
        {
            return AsWebException(() => HttpClient.GetStringAsync(url));
        }

        public Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressPercent)
        {
            return AsWebException(async () =>
            {
                // Headers-read completion lets the body be streamed instead of being buffered
                // whole in memory.
                using (var response = await HttpClient.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
                {
                    response.EnsureSuccessStatusCode();
                    // -1 marks an unknown length, which turns progress reporting off.
                    var totalBytes = response.Content.Headers.ContentLength ?? -1;

                    using (var source = await response.Content.ReadAsStreamAsync(cancellationToken))
                    using (var target = File.Create(targetFile))
                    {
                        var buffer = new byte[81920];
                        long readBytes = 0;
                        int count;
                        while ((count = await source.ReadAsync(buffer, cancellationToken)) > 0)
                        {
                            await target.WriteAsync(buffer, 0, count, cancellationToken);
                            readBytes += count;
                            // Multiplying before dividing keeps integer precision: 40,960 of
                            // 163,840 bytes gives 4,096,000 / 163,840 = 25.
                            if (totalBytes > 0)
                                progressPercent?.Invoke((int)(readBytes * 100 / totalBytes));
                        }
                    }
                }

                // The dummy result fits the lambda to AsWebException's Task<T> parameter.
                return true;
            });
        }

        private static async Task<T> AsWebException<T>(Func<Task<T>> download)
        {
            try
            {
                return await download();
            }
            catch (OperationCanceledException ex)
            {
                // HttpClient timeouts also arrive as OperationCanceledException subtypes, so they
                // are reported as RequestCanceled too.
                throw new WebException("The download was cancelled.", ex, WebExceptionStatus.RequestCanceled, null);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is IOException || ex is InvalidOperationException)
            {
                throw new WebException(ex.Message, ex);
            }
        }
    }
}
