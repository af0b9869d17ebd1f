using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Helps getting version numbers
    /// </summary>
    public interface ICurrentVersionHelper
    {
        /// <summary>
        /// Retrieves the current application version
        /// </summary>
        Version GetApplicationVersion();

        string FormatWithTwoDigits();

        string FormatWithThreeDigits();

        string FormatWithBuildNumber();
    }
}
