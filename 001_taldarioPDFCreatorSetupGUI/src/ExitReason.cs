/*
 * Setup exit reasons with fixed numbers, e.g. 0 success, 100–102 license, path and service-logon
 * failures, 200 generic MSI, 99999 unknown.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public enum ExitReason
    {
        Success = 0,
        SameOrHigherVersionInstalled = 1,
        TerminalServerEditionIsRequired = 2,
        InCompatibleProgramInstalled = 3,
        HigherVersionInstalled = 4,
        MsiUninstallFailed = 5,
        LicenseCheckFailed = 100,
        NoAccessToInstallPath = 101,
        InvalidServiceLogon = 102,
        GenericMsiError = 200,
        PrinterError = 300,
        Unknown = 99999
    }
}
