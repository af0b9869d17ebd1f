/*
 * PDF Architect tool that installs nothing. It reports the latest version as not installed, copies
 * nothing and returns an empty installer path, and ignores the parameters it is given. Its major
 * version is never assigned, so it reads 0.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimePdfArchitectTool : IPdfArchitectTool
    {
        public bool LatestVersionIsInstalled()
        {
            return false;
        }

        public void CopyAndInstallInBackground(UserInput userInput)
        {
        }

        public string CopyInstallerToInstallDir(UserInput userInput)
        {
            return "";
        }

        public void SetCmpValues(PdfArchitectParameters parameters)
        {
        }

        public int PdfArchitectMajorVersion { get; }
    }
}
