/*
 * Texts for the update download prompt: the question, a hint for untested Windows versions,
 * progress and failure messages, and button labels with underscore accelerators.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class UpdateDownloadTranslation : ITranslatable
    {
        public string DownloadFailed { get; private set; } = "The download failed.\nWould you like to try again?";
        public string UpdateAvailable { get; private set; } = "Would you like to download and install the latest PDFCreator version?";
        /// <summary>
        /// Wording for the case where the running Windows is newer than the latest tested version.
        /// </summary>
        public string UpdateHintLatestWindows { get; private set; } = "You are about to install an old version of PDFCreator which has not been tested on your newer Windows version. We recommend downloading the latest PDFCreator version.";
        public string Downloading { get; private set; } = "Downloading setup...";
        public string Yes { get; private set; } = "_Yes";
        public string No { get; private set; } = "_No";
        public string Cancel { get; private set; } = "_Cancel";

        /// <summary>
        /// This is private and reached only through GetUpdateHeader: "5.0" gives "PDFCreator 5.0 is
        /// available".
        /// </summary>
        private string UpdateHeader { get; set; } = "PDFCreator {0} is available";

        public string GetUpdateHeader(string versionString) => string.Format(UpdateHeader, versionString);
    }
}
