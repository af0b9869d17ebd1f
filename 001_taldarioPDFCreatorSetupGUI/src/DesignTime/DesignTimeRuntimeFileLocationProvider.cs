/*
 * File location provider whose getter-only paths are never assigned, so all four read as null.
 */
namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeRuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public string ArchitectInstallerPath { get; }
        public string PrinterHelperPath { get; }
        public string MsiFilePath { get; }

        public string LicenseMarkdownFile { get; }
    }
}
