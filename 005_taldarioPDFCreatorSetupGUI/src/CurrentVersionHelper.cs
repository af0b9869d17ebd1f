/*
 * Turns the version string reported by the setup runner into a Version and formats it at three
 * levels of detail, parsing the string anew on each call.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class CurrentVersionHelper : ICurrentVersionHelper
    {
        private readonly ISetupRunner _setupRunner;

        public CurrentVersionHelper(ISetupRunner setupRunner)
        {
            _setupRunner = setupRunner;
        }

        public Version GetApplicationVersion()
        {
            // Version's string constructor throws on a malformed string, and parts missing from
            // the string read back as -1 in the formats below.
            return new Version(_setupRunner.VersionString);
        }

        public string FormatWithTwoDigits()
        {
            var version = GetApplicationVersion();
            return string.Format("{0}.{1}", version.Major, version.Minor);
        }

        public string FormatWithThreeDigits()
        {
            var version = GetApplicationVersion();
            return string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
        }

        public string FormatWithBuildNumber()
        {
            var version = GetApplicationVersion();
            return string.Format("v{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }
    }
}
