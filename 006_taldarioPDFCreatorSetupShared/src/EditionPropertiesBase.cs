/*
 * Holds the defaults each edition starts from: install folder, file names, registry path, setup
 * identifiers, incompatible products, update source and feature switches. Property initialisers
 * run before a derived constructor body, so an edition overrides only what differs, either
 * directly or through SetLicensedEdition. Only derived classes can set the values.
 */
using System;
using System.Collections.Generic;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// The values the PDFCreator editions share; each edition sets what differs.
    /// </summary>
    public abstract class EditionPropertiesBase : IEditionProperties
    {
        /// <summary>
        /// Default update source, kept unless an edition replaces UpdateInfoUrl.
        /// </summary>
        protected const string UpdateInfoBaseUrl = "https://update.vendor.example/setup/update-info.txt";
        /// <summary>
        /// SetLicensedEdition appends the edition key to this unescaped.
        /// </summary>
        protected const string LicenseBaseUrl = "https://go.vendor.example/get-license?edition=";

        public string EditionName { get; protected set; }
        public string TrialExpireDate { get; protected set; } = "";
        public string CustomText { get; protected set; } = "";
        public string InstallFolderName { get; protected set; } = ProductStrings.ProductNamePDFCreator;
        public string ApplicationFilename { get; protected set; } = "PDFCreator.exe";
        public string RegistrySettingsPath { get; protected set; } = @"SOFTWARE\taldario\" + ProductStrings.ProductNamePDFCreator;

        /// <summary>
        /// Stays 0 until a derived constructor sets it.
        /// </summary>
        public int InstallCheckProductID { get; protected set; }
        public string Campaign { get; protected set; } = "";
        public bool WriteCampaignKeysToRegistry { get; protected set; }

        public string InnoSetupInstallGuid { get; protected set; } = ProductStrings.PDFCreatorInnoSetupInstallString;
        public Guid MsiUpgradeCodeGuid { get; protected set; } = ProductStrings.UpgradeCodeGuidPDFCreator;
        public IEnumerable<Guid> InCompatibleProductsMsi { get; protected set; } = new[] { ProductStrings.UpgradeCodeGuidPDFCreatorServer };
        public IEnumerable<string> InCompatibleProductsInnoSetup { get; protected set; } = new[] { ProductStrings.PDFCreatorServerInnoSetupInstallString };

        public string UpdateInfoUrl { get; protected set; } = UpdateInfoBaseUrl;
        /// <summary>
        /// Null until set. SetLicensedEdition makes it the product name, a space and the edition
        /// name.
        /// </summary>
        public string UpdateInfoUrlSectionname { get; protected set; }

        public bool InstallPrinter { get; protected set; } = true;
        public bool AllowSilentInDomain { get; protected set; } = true;
        public bool OfferPdfArchitect { get; protected set; } = true;
        public bool OfferHotFolder { get; protected set; } = true;
        public bool OfferImages2Pdf { get; protected set; } = true;
        public bool ShowProxyConfig { get; protected set; } = true;
        public string GetLicenseUrl { get; protected set; } = "";
        public string PrioritySupportKey { get; protected set; } = "";

        /// <summary>
        /// Sets the five licence-dependent values in one call; for example, key X gives a support
        /// key of X and a licence URL ending in edition=X. A caller that wants a different licence
        /// URL must assign it after this call, as the custom edition does.
        /// </summary>
        protected void SetLicensedEdition(string editionName, PDFCreatorProductId productId, string key)
        {
            EditionName = editionName;
            InstallCheckProductID = (int)productId;
            UpdateInfoUrlSectionname = ProductStrings.ProductNamePDFCreator + " " + editionName;
            GetLicenseUrl = LicenseBaseUrl + key;
            PrioritySupportKey = key;
        }
    }
}
