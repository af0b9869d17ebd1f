/*
 * Parses the setup runner's VersionString into a Version on every call and formats it in three
 * ways, e.g. 5.1.2.3000 gives 5.1, 5.1.2 and v5.1.2.3000.
 */
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    public class PDFCreatorVersionHelper : IPDFCreatorVersionHelper
    {
        private readonly ISetupRunner _setupRunner;

        public PDFCreatorVersionHelper(ISetupRunner setupRunner)
        {
            _setupRunner = setupRunner;
        }

        public Version GetApplicationVersion()
        {
            // System.Version throws if the string is not a valid version. A string with only two
            // parts leaves Build and Revision at -1, which the formats below then print.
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
