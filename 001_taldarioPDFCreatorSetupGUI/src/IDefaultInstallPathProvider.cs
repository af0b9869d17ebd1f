namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     This interface is used to get the default install path.
    ///     It may return null or throw an exception.
    ///     It is the job of the caller to handle these cases
    /// </summary>
    public interface IDefaultInstallPathProvider
    {
        /// <summary>
        /// Callers must fall back on their own path if this returns null or throws.
        /// </summary>
        string GetPath();
    }
}
