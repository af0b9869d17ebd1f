/*
 * Checks how OnlineUpdate downloads update info, picks the section named for the edition and
 * compares its version with the current one. The fake downloader returns a fixed two-section text,
 * or throws for an offline URL.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class OnlineUpdateTests
    {
        /// <summary>
        /// The second section has spaces around each equals sign, so parsing has to trim names and
        /// values to read 6.0.1.
        /// </summary>
        private const string UpdateInfo = "[PDFCreator]\r\nVersion=5.2.0\r\nDownloadUrl=https://dl.test/free.exe\r\nFileHash=ABC\r\n"
            + "[PDFCreator Professional]\r\nVersion = 6.0.1\r\nDownloadUrl = https://dl.test/pro.exe\r\nFileHash = DEF\r\n";

        private class TestDownloader : IDownloader
        {
            public string RequestedUrl { get; private set; }

            public Task<string> DownloadStringAsync(string url)
            {
                RequestedUrl = url;
                // Any URL containing offline fails the way a lost connection does.
                if (url.Contains("offline"))
                    throw new WebException("no connection");
                return Task.FromResult(UpdateInfo);
            }

            public Task DownloadFileAsync(string url, string targetFile, CancellationToken cancellationToken, Action<int> progressPercent)
            {
                // File downloads are not used by these tests.
                throw new NotSupportedException();
            }
        }

        [Fact]
        public async Task NewVersionIsAvailable_ForTheEditionsSection()
        {
            var downloader = new TestDownloader();
            var edition = new ProfessionalEditionProperties();
            var onlineUpdate = new OnlineUpdate(downloader);

            // Current 5.2.0 against the section's 6.0.1 is an update, and the found version,
            // download URL and hash are kept on the instance.
            Assert.True(await onlineUpdate.NewVersionIsAvailable(new Version(5, 2, 0), edition.UpdateInfoUrl, edition.UpdateInfoUrlSectionname));

            Assert.Equal(edition.UpdateInfoUrl, downloader.RequestedUrl);
            Assert.Equal(new Version(6, 0, 1), onlineUpdate.OnlineVersion);
            Assert.Equal("https://dl.test/pro.exe", onlineUpdate.DownloadUrl);
            Assert.Equal("DEF", onlineUpdate.FileHash);
        }

        /// <summary>
        /// An older version finds an update; an equal or newer one does not. An unknown section or
        /// a failed download returns false instead of throwing.
        /// </summary>
        [Theory]
        [InlineData("5.1.9", "PDFCreator", "https://update.test/info", true)]
        [InlineData("5.2.0", "PDFCreator", "https://update.test/info", false)]
        [InlineData("5.3.0", "pdfcreator", "https://update.test/info", false)]
        [InlineData("1.0.0", "PDFCreator Server", "https://update.test/info", false)]
        [InlineData("1.0.0", "PDFCreator", "https://offline.test/info", false)]
        public async Task NewVersionIsAvailable_OnlyForANewerVersion(string current, string section, string url, bool expected)
        {
            var onlineUpdate = new OnlineUpdate(new TestDownloader());

            Assert.Equal(expected, await onlineUpdate.NewVersionIsAvailable(Version.Parse(current), url, section));
        }
    }
}
