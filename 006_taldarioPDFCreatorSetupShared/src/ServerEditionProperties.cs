/*
 * The Server edition starts from the licensed-edition settings, then sets its own install folder,
 * executable, registry path and installer IDs. It lists the standard PDFCreator as incompatible
 * and turns off all three add-on offers.
 */
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class ServerEditionProperties : EditionPropertiesBase
    {
        public ServerEditionProperties()
        {
            // This runs first, so the assignments below win over any values it sets for the same
            // properties.
            SetLicensedEdition("Server", PDFCreatorProductId.PDFCreatorServer, "server");
            InstallFolderName = ProductStrings.ProductNamePDFCreatorServer;
            ApplicationFilename = "PDFCreatorServer.exe";
            RegistrySettingsPath = @"SOFTWARE\taldario\" + ProductStrings.ProductNamePDFCreatorServer;
            InnoSetupInstallGuid = ProductStrings.PDFCreatorServerInnoSetupInstallString;
            MsiUpgradeCodeGuid = ProductStrings.UpgradeCodeGuidPDFCreatorServer;
            // The standard PDFCreator is listed as incompatible under both its MSI upgrade code
            // and its Inno Setup ID.
            InCompatibleProductsMsi = new[] { ProductStrings.UpgradeCodeGuidPDFCreator };
            InCompatibleProductsInnoSetup = new[] { ProductStrings.PDFCreatorInnoSetupInstallString };
            OfferPdfArchitect = false;
            OfferHotFolder = false;
            OfferImages2Pdf = false;
        }

        /// <summary>
        /// The server is activated online unless a build switches this on.
        /// </summary>
        public bool OfflineActivation { get; protected set; }
    }
}
