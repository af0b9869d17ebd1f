/*
 * Reads a fixed set of Windows Installer properties once, in the constructor, and exposes them as
 * read-only values, so later changes to the session are not seen. Two results are derived from
 * them: an InstallCheckProperties object with a parsed product id and version, and whether setup
 * runs with a user interface, judged from the WixSharp runtime data.
 */
namespace WixSharpHelpers.WindowsInstallerSession;

using Microsoft.Deployment.WindowsInstaller;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Collections.Generic;
using System.Linq;

public class SessionPropertiesWrapper
{
    public string PdfcreatorProductId { get; }

    public string PdfcreatorProductVersion { get; }

    public string LanguageIso2LetterCode { get; }

    public string WixsharpRuntimeData { get; }

    public bool Update { get; }

    public string LicenseKey { get; }

    public string ProductName { get; }

    public string ServiceUsername { get; }

    public string ServicePassword { get; }

    public string DisableLicensingService { get; }

    public string InstallDir { get; }

    public string TrialExpireDate { get; }

    public string InstalledArchitectVersion { get; }

    public string SetupStartTime { get; }

    public IList<string> Features { get; }

    public ProxySettings ProxySettings { get; }

    /// <summary>
    /// Windows Installer property names are case-sensitive, so mixed-case names such as ProductName
    /// and TrialExpireDate must stay exactly as written.
    /// </summary>
    public SessionPropertiesWrapper(ISessionWrapper session)
    {
        // Proxy name, user name and password are bundled into a single ProxySettings value.
        ProxySettings = new ProxySettings(session.Property("PROXYNAME"), session.Property("PROXYUSERNAME"), session.Property("PROXYPASSWORD"));

        PdfcreatorProductId = session.Property("PDFCREATORPRODUCTID");
        PdfcreatorProductVersion = session.Property("PDFCREATORPRODUCTVERSION");

        LanguageIso2LetterCode = session.Property("LANGUAGEISO2LETTERCODE");
        WixsharpRuntimeData = session.Property("WIXSHARP_RUNTIME_DATA");
        LicenseKey = session.Property("LICENSEKEY");
        ProductName = session.Property("ProductName");

        ServiceUsername = session.Property("SERVICEUSERNAME");
        ServicePassword = session.Property("SERVICEPASSWORD");
        DisableLicensingService = session.Property("DISABLE_LICENSING_SERVICE");
        InstallDir = session.Property("INSTALLDIR");

        TrialExpireDate = session.Property("TrialExpireDate");
        InstalledArchitectVersion = session.Property("PDFARCHITECT_ALREADY_INSTALLED_VERSION");

        // Update comes from the session's upgrade state, not from a property.
        Update = session.IsUpgrading();

        Features = session.GetInstalledFeatures();

        SetupStartTime = session.Property("SETUP_START_TIME_TICKS");
    }

    public InstallCheckProperties GetInstallCheckProperties()
    {
        // An empty or unparsable id falls back to 0; for example "abc" gives 0 and "17" gives 17.
        if (!int.TryParse(PdfcreatorProductId, out var productId))
            productId = 0;

        if (!System.Version.TryParse(PdfcreatorProductVersion, out var version))
            version = new System.Version(0, 0, 0, 0);

        var pdfArchitectInSetupInstalled = false;
        var serverInstallation = false;

        var pdfArchitectSecondChance = PdfArchitectSecondChance.Undefined;
        var expertMode = false;
        var lastPageId = 0;
        // Fixed values: PDF Architect not installed by the setup, second chance undefined, no server
        // installation, no expert mode, last page 0, setup program id 2, no install id.
        const int setupProgramId = 2;
        const string installId= null;

        return new InstallCheckProperties(productId, version, LanguageIso2LetterCode, WixsharpRuntimeData,
            Update, pdfArchitectInSetupInstalled,
            pdfArchitectSecondChance, serverInstallation, expertMode, lastPageId, setupProgramId,
            installId);
    }

    public SetupMode IsUiLoaded()
    {
        // Each entry is trimmed after splitting on newline, so Windows line endings leave no
        // trailing carriage return.
        var runtimeData = WixsharpRuntimeData.Split('\n').Select(s => s.Trim());
        // Any entry equal to UiLoaded=true in any letter case means Interactive. For example
        // "A=1\r\nUILOADED=TRUE" gives Interactive, while a missing entry or any other value gives
        // Silent.
        if (runtimeData.Any(data => string.Equals(data, "UiLoaded=true", System.StringComparison.InvariantCultureIgnoreCase)))
            return SetupMode.Interactive;

        return SetupMode.Silent;
    }
}
