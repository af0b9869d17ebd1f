/*
 * Provides three file paths needed at runtime: the printer helper, the MSI file and the license
 * markdown.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface IRuntimeFileLocationProvider
    {
        string PrinterHelperPath { get; }

        string MsiFilePath { get; }

        string LicenseMarkdownFile { get; }
    }
}
