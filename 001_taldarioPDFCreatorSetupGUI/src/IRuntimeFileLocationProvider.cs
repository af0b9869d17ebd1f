namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Provides the locations of runtime files relative to the current application location
    /// </summary>
    public interface IRuntimeFileLocationProvider
    {
        /// <summary>
        /// All paths resolve from the setup's own location, not the target install directory.
        /// </summary>
        string ArchitectInstallerPath { get; }

        string PrinterHelperPath { get; }

        string MsiFilePath { get; }

        string LicenseMarkdownFile { get; }
    }
}
