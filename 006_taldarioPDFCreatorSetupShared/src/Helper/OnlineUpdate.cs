using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Reads the update info file, an ini file with one section per edition holding Version, DownloadUrl and FileHash
    /// (MD5), and tells whether its version is newer than the running one.
    /// </summary>
    public class OnlineUpdate
    {
        private readonly IDownloader _downloader;

        public OnlineUpdate(IDownloader downloader)
        {
            _downloader = downloader;
        }

        public Version OnlineVersion { get; private set; }
        public string DownloadUrl { get; private set; }
        public string FileHash { get; private set; }

        /// <summary>
        /// False, not an exception, when the file cannot be downloaded or lacks the section or a valid version.
        /// </summary>
        public async Task<bool> NewVersionIsAvailable(Version currentVersion, string updateInfoUrl, string sectionName)
        {
            string updateInfo;
            try
            {
                updateInfo = await _downloader.DownloadStringAsync(updateInfoUrl);
            }
            catch (WebException)
            {
                return false;
            }

            var section = ReadSection(updateInfo, sectionName);
            if (!section.TryGetValue("Version", out var versionString) || !Version.TryParse(versionString, out var onlineVersion))
                return false;

            OnlineVersion = onlineVersion;
            DownloadUrl = section.GetValueOrDefault("DownloadUrl", "");
            FileHash = section.GetValueOrDefault("FileHash", "");

            return onlineVersion > currentVersion;
        }

        private static Dictionary<string, string> ReadSection(string ini, string sectionName)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var inSection = false;

            foreach (var rawLine in ini.Split('\n'))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), sectionName, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                var separator = line.IndexOf('=');
                if (inSection && separator > 0)
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }

            return values;
        }
    }
}
