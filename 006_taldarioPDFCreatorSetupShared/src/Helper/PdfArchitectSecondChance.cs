namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The answer on the second PDF Architect offer page.
    /// </summary>
    public enum PdfArchitectSecondChance
    {
        Undefined = 0,
        Accepted = 1,
        Declined = 2
    }
}
