namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The version of the bundled PDFCreator.
    /// </summary>
    public interface IPDFCreatorVersionHelper : ICurrentVersionHelper
    {
    }
}
