/*
 * Answers questions about installed Windows Installer products by turning upgrade-code GUIDs into
 * their braced string form and passing them to the injected IAppSearchWrapper. Upgrade codes lead
 * to product codes through GetRelatedProducts, and product codes lead to names and versions. The
 * composite checks chain these two steps.
 */
using System;

namespace WixSharpHelpers;

public class MsiHelper : IMsiHelper
{
    private IAppSearchWrapper _appSearchWrapper;

    private string GetGuidString(Guid guid)
    {
        // The "B" format writes 32 hex digits in 8-4-4-4-12 groups inside curly braces, the form
        // Windows Installer uses for upgrade and product codes.
        return guid.ToString("B");
    }

    public MsiHelper(IAppSearchWrapper appSearchWrapper)
    {
        _appSearchWrapper = appSearchWrapper;
    }

    public Version GetInstalledVersion(Guid upgradeCodeGuid)
    {
        return _appSearchWrapper.GetProductVersionFromUpgradeCode(GetGuidString(upgradeCodeGuid));
    }

    /// <summary>
    /// Retrieves the Product Code of the given product's specific update sequence
    /// </summary>
    /// <param name="upgradeCodeGuid"></param>
    /// <returns>The product code as a GUID string or an empty string</returns>
    public string GetProductCodeFromUpgradeCode(Guid upgradeCodeGuid)
    {
        var guids = _appSearchWrapper.GetRelatedProducts(GetGuidString(upgradeCodeGuid));
        if (guids.Length == 0)
            return "";
        // When several installed products share the upgrade code, only the first one returned is
        // used.
        return guids[0];
    }

    public string[] GetRelatedProducts(Guid upgradeCodeGuid)
    {
        return _appSearchWrapper.GetRelatedProducts(GetGuidString(upgradeCodeGuid));
    }

    public string GetProductName(string productCode)
    {
        return _appSearchWrapper.GetProductName(productCode);
    }

    public Version GetProductVersion(string productCode)
    {
        return _appSearchWrapper.GetProductVersion(productCode);
    }

    public bool IsVersionInstalled(Guid upgradeCodeGuid, Version version)
    {
        var productCode = GetProductCodeFromUpgradeCode(upgradeCodeGuid);
        // If nothing is installed, the empty product code is still passed on; only a non-null
        // version equal to the requested one counts as installed.
        var installedVersion = _appSearchWrapper.GetProductVersion(productCode);
        return installedVersion != null && installedVersion.Equals(version);
    }

    public string GetInstalledProductName(string productCode, bool withVersion)
    {
        var productName = "";
        if (!string.IsNullOrEmpty(productCode))
        {
            productName = GetProductName(productCode);
            if (withVersion)
            {
                // When the version lookup returns null, nothing is appended after the space.
                productName += " " + GetProductVersion(productCode)?.ToString();
            }
        }

        return productName;
    }

    /// <summary>
    /// Installed means at least one related product exists for the upgrade code; the version is not
    /// checked.
    /// </summary>
    public bool IsProductInstalled(Guid upgradeCodeGuid)
    {
        var productCode = GetProductCodeFromUpgradeCode(upgradeCodeGuid);

        if (string.IsNullOrEmpty(productCode))
        {
            return false;
        }

        return true;
    }
}
