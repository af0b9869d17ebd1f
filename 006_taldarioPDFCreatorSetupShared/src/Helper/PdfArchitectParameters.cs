namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The PDF Architect link parameters: campaign (cmp), traffic source (key1) and install id (key2).
    /// </summary>
    public class PdfArchitectParameters
    {
        private PdfArchitectParameters(string campaign, string key1, string key2)
        {
            Campaign = campaign;
            Key1 = key1;
            Key2 = key2;
        }

        public string Campaign { get; }
        public string Key1 { get; }
        public string Key2 { get; }

        public static PdfArchitectParameters CreateFromCampaign(string campaign, string key2)
        {
            return new PdfArchitectParameters(campaign, "", key2);
        }

        /// <summary>
        /// Without a campaign the traffic source tells whether PDF Architect came with a PDFCreator install or update.
        /// </summary>
        public static PdfArchitectParameters CreateFromWithoutCampaign(string key2, bool isUpdate)
        {
            return new PdfArchitectParameters("", isUpdate ? "pdfcreator_update" : "pdfcreator_install", key2);
        }
    }
}
