/*
 * The free edition skips SetLicensedEdition, so its licence URL and support key keep the base's
 * empty defaults and its update section is the bare product name.
 */
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class FreeEditionProperties : EditionPropertiesBase
    {
        public FreeEditionProperties(EditionCustomizations customizations)
        {
            EditionName = "Free";
            InstallCheckProductID = (int)PDFCreatorProductId.PDFCreatorFree;
            Campaign = customizations?.Campaign ?? "";
            WriteCampaignKeysToRegistry = true;
            UpdateInfoUrlSectionname = ProductStrings.ProductNamePDFCreator;
            AllowSilentInDomain = false;
            ShowProxyConfig = false;
        }
    }
}
