/*
 * Runs WebRequestSender, Downloader and the MD5 helper against a real loopback HTTP listener
 * started for each test. The constructor picks a free port, starts the listener and leaves a
 * background loop answering requests until Dispose closes it. Tests cover a normal answer, a
 * failure reported in the result instead of thrown, a file download with progress and hash, and
 * the WebException raised for a 404 or a cancelled token.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    /// <summary>
    /// The web helpers against a small HTTP server on loopback that answers /ok with a body and everything else with 404.
    /// </summary>
    public class WebDownloadTests : IDisposable
    {
        private const string Body = "{\"beaconId\": \"b-1\"}";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _baseUrl;

        public WebDownloadTests()
        {
            _baseUrl = $"http://localhost:{FreePort()}/";
            _listener.Prefixes.Add(_baseUrl);
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>
        /// Binding to port 0 lets the system choose an unused port. The probe stops at once, so the
        /// port can be reused, either for the listener or as an address where nobody answers.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                // Serves one request at a time; the loop ends once Dispose has closed the
                // listener.
                var context = await _listener.GetContextAsync();
                var found = context.Request.Url.AbsolutePath == "/ok";
                context.Response.StatusCode = found ? 200 : 404;
                var bytes = Encoding.UTF8.GetBytes(found ? Body : "missing");
                // Setting the length before writing sends the body without chunked encoding.
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        }

        /// <summary>
        /// xUnit disposes the test class after each test, so every test opens and closes its own
        /// listener.
        /// </summary>
        public void Dispose()
        {
            _listener.Close();
        }

        [Fact]
        public void WebRequestSender_ReturnsTheAnswer()
        {
            var result = new WebRequestSender().SendRequest(_baseUrl + "ok", null);

            Assert.False(result.HadException);
            Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
            Assert.Equal(Body, result.ResponseBody);
        }

        [Fact]
        public void WebRequestSender_ReportsAFailureInsteadOfThrowing()
        {
            // The proxy points at a freshly probed port with nothing listening, so the request
            // cannot connect.
            var result = new WebRequestSender().SendRequest(_baseUrl + "ok", new ProxyInfo { Url = $"http://localhost:{FreePort()}" });

            Assert.True(result.HadException);
            Assert.NotEmpty(result.WebExceptionMessage);
            Assert.Equal("", result.ResponseBody);
        }

        [Fact]
        public async Task Downloader_WritesTheFileWithProgressAndItsHash()
        {
            var file = Path.GetTempFileName();
            var progress = 0;
            try
            {
                // Progress is reported through the callback, and its last value must be 100.
                await new Downloader().DownloadFileAsync(_baseUrl + "ok", file, CancellationToken.None, p => progress = p);

                Assert.Equal(Body, File.ReadAllText(file));
                Assert.Equal(100, progress);
                // The expected value is the MD5 of the served body, written as hex.
                Assert.Equal("35add6c0a8c9e57b41257c6b43209475", new HashHelper().GetMd5FileHash(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task Downloader_FailuresAreWebExceptions()
        {
            var downloader = new Downloader();
            var cancelled = new CancellationTokenSource();
            // The token is cancelled before the call; the cancellation must surface as a
            // WebException with RequestCanceled status.
            cancelled.Cancel();

            // A 404 is raised as a WebException.
            await Assert.ThrowsAsync<WebException>(() => downloader.DownloadStringAsync(_baseUrl + "missing"));
            var cancel = await Assert.ThrowsAsync<WebException>(() =>
                downloader.DownloadFileAsync(_baseUrl + "ok", Path.Combine(Path.GetTempPath(), "never.tmp"), cancelled.Token, null));
            Assert.Equal(WebExceptionStatus.RequestCanceled, cancel.Status);
        }
    }
}
