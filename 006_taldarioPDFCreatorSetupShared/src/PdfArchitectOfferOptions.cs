/*
 * Lists the Architect offer choices, with explicit values that skip 1.
 */
namespace taldario.PDFCreator.Setup.Shared
{
    public enum PdfArchitectOfferOptions
    {
        NoPdfArchitect = 0,
        Included = 2,
        Mandatory = 3
    }
}
