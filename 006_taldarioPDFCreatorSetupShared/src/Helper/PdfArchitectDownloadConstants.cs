/*
 * Holds the values used to download an Architect installer: a major version, installer file names,
 * config and partner identifiers, and two base hosts. Two helpers build a get-app URL from either
 * host and a config id.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class PdfArchitectDownloadConstants
    {
        public const string ParamTaldarioUid = "<PARTNER_UID>";
        /// <summary>
        /// SetupRuntimePropertiesBuilder treats an installed Architect whose major version is at
        /// least this value as the latest one.
        /// </summary>
        public const int PdfArchitectMajorVersion = 9;

        public const string PdfArchitectInstallerProgramName = "architect.exe";
        public const string PdfArchitectBusinessInstallerProgramName = "architect-business.exe";

        public const string PdfArchitect9ConfigIdTS = "<CONFIG_ID_9_TS>";
        public const string PdfArchitect8ConfigIdTrialFlowPpc = "<CONFIG_ID_8_TRIAL_FLOW_PPC>";

        public const string PdfArchitect9ConfigIdB2B = "<CONFIG_ID_9_B2B>";
        public const string PdfArchitect9ConfigIdB2C = "<CONFIG_ID_9_B2C>";
        public const string PdfArchitect9ConfigIdTrialFlowPpc = "<CONFIG_ID_9_TRIAL_FLOW_PPC>";

        public const string ParamArchitectWid = "<PARTNER_WID>";
        public const string ParamArchitectPartnerId = "<PARTNER_ID>";

        public const string PdfArchitect9B2CBaseUrl = "https://download-b2c.example";
        public const string PdfArchitect9B2BBaseUrl = "https://download-b2b.example";

        public static string GetPdfArchitect9B2CBaseUrl(string configId)
        {
            // The config id is inserted without encoding, and the trailing '&' lets callers append
            // more parameters directly. For example, "abc" yields .../get-app.aspx?configid=abc&.
            return PdfArchitect9B2CBaseUrl + "/get-app.aspx?configid=" + configId + "&";
        }

        public static string GetPdfArchitect9B2BBaseUrl(string configId)
        {
            return PdfArchitect9B2BBaseUrl + "/get-app.aspx?configid=" + configId + "&";
        }
    }
}
