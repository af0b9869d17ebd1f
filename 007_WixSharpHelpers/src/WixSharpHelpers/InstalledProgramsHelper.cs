/*
 * Builds lists of display names for installed programs from two sources: Windows Installer
 * products, found by upgrade code through MsiHelper, and Inno Setup programs, found by uninstall
 * key through InnoSetupHelper. Programs that are not found are left out, so the result can be
 * shorter than the input while keeping its order.
 */
using System;

namespace WixSharpHelpers;

using System.Collections.Generic;
using taldario.PDFCreator.Setup.Shared.Helper;

public class InstalledProgramsHelper : IInstalledProgramsHelper
{
    public List<string> GetInstalledMsiPrograms(IEnumerable<Guid> programs, bool nameWithVersion)
    {
        // A new MsiHelper over the live AppSearch lookup is built on each call, so nothing is
        // cached between calls.
        var installerHelper = new MsiHelper(new AppSearchWrapper());
        var installed = new List<string>();
        foreach (var program in programs)
        {
            // An empty product code means no related product is installed for this upgrade code,
            // so the entry is skipped.
            var productCode = installerHelper.GetProductCodeFromUpgradeCode(program);
            if (!string.IsNullOrEmpty(productCode))
            {
                var productName = installerHelper.GetInstalledProductName(productCode, nameWithVersion);
                installed.Add(productName);
            }
        }
        return installed;
    }

    public List<string> GetInstalledInnoSetupPrograms(IEnumerable<string> programUninstallKeys)
    {
        var helper = new InnoSetupHelper();
        var installed = new List<string>();
        foreach (var uninstallKey in programUninstallKeys)
        {

            if (helper.IsProductInstalled(uninstallKey))
                installed.Add(helper.GetInstalledProductName(uninstallKey));
        }
        return installed;
    }
}
