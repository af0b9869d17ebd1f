/*
 * Passes each lookup straight to WixSharp's CommonTasks.AppSearch, which finds installed products
 * by upgrade code or product code. Hiding these calls behind IAppSearchWrapper lets callers such
 * as MsiHelper be handed another implementation.
 */
using System;

namespace WixSharpHelpers;

using WixSharp;

public class AppSearchWrapper : IAppSearchWrapper
{
    public Version GetProductVersionFromUpgradeCode(string upgradeCode)
    {
        return CommonTasks.AppSearch.GetProductVersionFromUpgradeCode(upgradeCode);
    }

    public string[] GetRelatedProducts(string upgradeCode)
    {
        return CommonTasks.AppSearch.GetRelatedProducts(upgradeCode);
    }

    public string GetProductName(string productCode)
    {
        return CommonTasks.AppSearch.GetProductName(productCode);
    }

    public Version GetProductVersion(string productCode)
    {
        return CommonTasks.AppSearch.GetProductVersion(productCode);
    }
}
