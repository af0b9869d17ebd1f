/*
 * Describes one product edition for the setup. It covers names and paths, the install check ID and
 * campaign, and the MSI and Inno Setup identities of the edition and of products incompatible with
 * it. It also holds the update info source and switches for what the setup installs and offers.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// The settings and feature switches of one product edition.
    /// </summary>
    public interface IEditionProperties
    {
        string EditionName { get; }
        string TrialExpireDate { get; }
        string CustomText { get; }
        string InstallFolderName { get; }
        string ApplicationFilename { get; }
        string RegistrySettingsPath { get; }

        int InstallCheckProductID { get; }
        string Campaign { get; }
        bool WriteCampaignKeysToRegistry { get; }

        string InnoSetupInstallGuid { get; }
        Guid MsiUpgradeCodeGuid { get; }
        IEnumerable<Guid> InCompatibleProductsMsi { get; }
        /// <summary>
        /// Inno Setup products are named by install ID strings, and MSI products by upgrade code
        /// GUIDs.
        /// </summary>
        IEnumerable<string> InCompatibleProductsInnoSetup { get; }

        string UpdateInfoUrl { get; }
        string UpdateInfoUrlSectionname { get; }

        bool InstallPrinter { get; }
        bool AllowSilentInDomain { get; }
        bool OfferPdfArchitect { get; }
        bool OfferHotFolder { get; }
        bool OfferImages2Pdf { get; }
        bool ShowProxyConfig { get; }
        string GetLicenseUrl { get; }
        string PrioritySupportKey { get; }
    }
}
