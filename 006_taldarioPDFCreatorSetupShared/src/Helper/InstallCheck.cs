/*
 * Reports a setup run to a statistics endpoint by encoding it as a query-string URL and sending it
 * through an injected web request sender. RunInstallCheck logs its inputs, calls
 * BuildInstallCheckUrl, builds an optional proxy, sends the request and then pulls a beaconId out
 * of the response body. BuildInstallCheckUrl draws on both property objects and the call's own
 * arguments, and GetPdfArchitectParam folds two flags into one code. The nested ExitStatus and
 * ExitReason enums describe how the setup ended.
 */
using NLog;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using WixSharp;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class InstallCheck : IInstallCheck
    {
        private readonly IWebRequestSender _webRequestSender;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public InstallCheck(IWebRequestSender webRequestSender)
        {
            _webRequestSender = webRequestSender;
        }

        /// <summary>
        /// Packs two flags into a code from 0 to 3, with the first flag as bit 0 and the second as
        /// bit 1. For example, already installed true and installed in setup false gives 1 + 0 * 2
        /// = 1, and both true gives 1 + 2 = 3.
        /// </summary>
        public int GetPdfArchitectParam(bool latestPdfArchitectAlreadyInstalled, bool pdfArchitectInSetupInstalled)
        {
            return (Convert.ToInt32(latestPdfArchitectAlreadyInstalled) + (Convert.ToInt32(pdfArchitectInSetupInstalled)) * 2);
        }

        public string BuildInstallCheckUrl(InstallCheckProperties installCheckProperties, SetupRuntimeProperties setupRuntimeProperties, string campaign, ExitStatus exitStatus, ExitReason exitReason, TimeSpan setupDuration)
        {
            var parameter = new Dictionary<string, string>
            {
                ["product"] = installCheckProperties.PdfcreatorProductId.ToString(),
                ["version"] = installCheckProperties.PdfcreatorProductVersion.ToString(),
                ["ud"] = installCheckProperties.Update ? "1" : "0",
                ["lang"] = installCheckProperties.LanguageIso2LetterCode,
                ["b"] = GetPdfArchitectParam(setupRuntimeProperties.LatestPdfArchitectAlreadyInstalled, installCheckProperties.PdfArchitectInSetupInstalled).ToString(),
                ["d"] = installCheckProperties.ServerInstallation ? "1" : "0",
                ["e"] = installCheckProperties.ExpertMode ? "1" : "0"
            };

            var featureIDs = setupRuntimeProperties.GetFeatures();
            // The features key is added only when the feature string is non-empty.
            if (!featureIDs.IsEmpty())
                parameter["f"] = featureIDs;

            parameter["g"] = setupRuntimeProperties.WindowsVersion;

            // Versions with major 0 are left out, including the 0.0.0 that
            // SetupRuntimePropertiesBuilder substitutes for a null version. Other versions are
            // written with all four components, e.g. 9.1.0.5.
            if (setupRuntimeProperties.InstalledPdfArchitectVersion.Major > 0)
                parameter["h"] = setupRuntimeProperties.InstalledPdfArchitectVersion.ToString(4);

            // SetupMode, the second-chance value and TerminalServerMode are sent as their integer
            // values. ExitStatus and ExitReason are sent as their names instead.
            parameter["i"] = ((int)setupRuntimeProperties.SetupMode).ToString();
            parameter["j"] = ((int)installCheckProperties.PdfArchitectInstalledWithSecondChance).ToString();
            if (!string.IsNullOrWhiteSpace(setupRuntimeProperties.InstalledDotFrameworks))
                parameter["k"] = setupRuntimeProperties.InstalledDotFrameworks;
            parameter["l"] = setupRuntimeProperties.PartOfDomain ? "1" : "0";
            parameter["m"] = setupRuntimeProperties.MachineId;
            if (!string.IsNullOrWhiteSpace(campaign))
                parameter["n"] = campaign;

            parameter["o"] = exitStatus.ToString();
            parameter["q"] = installCheckProperties.LastPageId.ToString();

            //Setup duration in seconds
            parameter["r"] = setupDuration.TotalSeconds.ToString("#0");
            parameter["s"] = installCheckProperties.SetupProgramId.ToString();
            // The default reason is omitted, so the reason key appears only for a specific exit
            // reason, sent by name such as "RunningPrograms".
            if (exitReason != ExitReason.Default)
                parameter["t"] = exitReason.ToString();

            // The architecture is sent lowercased, e.g. X64 becomes "x64" and Arm64 becomes
            // "arm64".
            parameter["w"] = setupRuntimeProperties.Architecture.ToString().ToLower();
            parameter["x"] = ((int)setupRuntimeProperties.TerminalServerMode).ToString();
            parameter["y"] = "0";

            if (!String.IsNullOrEmpty(installCheckProperties.InstallId))
                parameter["beacon_id"] = installCheckProperties.InstallId;

            // Entries whose value is null, empty or whitespace are dropped here, so unconditional
            // keys such as lang, g or m can still be missing from the URL. Only values are
            // URL-encoded, e.g. a space becomes '+'; keys are written as they stand.
            var parameterStrings = parameter.Where(p => !string.IsNullOrWhiteSpace(p.Value)).Select(p => p.Key + "=" + HttpUtility.UrlEncode(p.Value));
            return "https://stats.example/check.php?" + string.Join("&", parameterStrings);
        }

        /// <summary>
        /// The result is built with true on every return path. HadException, the HTTP status code
        /// and any web exception message are only logged, so callers cannot tell from the result
        /// whether the request succeeded.
        /// </summary>
        public InstallCheckResult RunInstallCheck(InstallCheckProperties installCheckProperties, SetupRuntimeProperties setupRuntimeProperties, string campaign, ExitStatus exitStatus, ExitReason exitReason, TimeSpan setupDuration)
        {
            var callerName = nameof(RunInstallCheck);

            _logger.Log("Start", callerName);

            var isUpgradingString = installCheckProperties.Update ? "true" : "false";
            _logger.Log($"IsUpgrading:{isUpgradingString}", callerName);

            _logger.Log("ProxyName: " + setupRuntimeProperties.ProxyName, callerName);
            _logger.Log("ProxyUsername: " + setupRuntimeProperties.ProxyUsername, callerName);
            // The password itself is never logged, only a mask when one is set.
            _logger.Log("ProxyPassword: " + (string.IsNullOrEmpty(setupRuntimeProperties.ProxyPassword) ? "" : "********"), callerName);
            _logger.Log("PdfcreatorProductId: " + installCheckProperties.PdfcreatorProductId.ToString(), callerName);
            _logger.Log("PdfcreatorProductVersion: " + installCheckProperties.PdfcreatorProductVersion?.ToString(), callerName);
            _logger.Log("LanguageIso2LetterCode: " + installCheckProperties.LanguageIso2LetterCode, callerName);
            _logger.Log("SetupComponents: " + setupRuntimeProperties.GetFeatures(), callerName);
            // Newlines are replaced with '|' so the runtime data stays on a single log line.
            _logger.Log("WixsharpRuntimeData: " + installCheckProperties.WixsharpRuntimeData.Replace("\n", "|"), callerName);
            _logger.Log("Campaign: " + campaign, callerName);
            if (string.IsNullOrEmpty(installCheckProperties.InstallId))
                _logger.Log("BeaconId: not given", callerName);
            else
                _logger.Log("BeaconId: " + installCheckProperties.InstallId, callerName);

            var installCheckUrl = BuildInstallCheckUrl(installCheckProperties, setupRuntimeProperties, campaign, exitStatus, exitReason, setupDuration);

            _logger.Log(callerName + ": url: " + installCheckUrl, callerName);

            ProxyInfo proxyInfo = null;
            var proxyName = setupRuntimeProperties.ProxyName;
            // A proxy is used only when a proxy name is given. Credentials are attached only when
            // the username is not the empty string.
            if (!String.IsNullOrEmpty(proxyName))
            {
                proxyInfo = new ProxyInfo();
                proxyInfo.Url = proxyName;
                if (setupRuntimeProperties.ProxyUsername != "")
                {
                    proxyInfo.Credentials = new System.Net.NetworkCredential(setupRuntimeProperties.ProxyUsername, setupRuntimeProperties.ProxyPassword);
                }
            }

            _logger.Log(callerName + ": Calling SendRequest", callerName);
            var webRequestResult = _webRequestSender.SendRequest(installCheckUrl, proxyInfo);

            var beaconId = "";
            // Captures the text up to the next quote after "beaconId" and any non-quote characters
            // that follow it. For example, {"beaconId": "ab12"} yields ab12, and a body without
            // the key leaves beaconId as "".
            var beaconIdRegex = new Regex("\"beaconId\"[^\"]*\"([^\"]*)");
            var beaconIdMatch = beaconIdRegex.Match(webRequestResult.ResponseBody);
            if (beaconIdMatch.Success)
            {
                beaconId = beaconIdMatch.Groups[1].Value;
            }

            _logger.Log(callerName + ": webRequestResult.HadException: " + webRequestResult.HadException.ToString(), callerName);
            _logger.Log(callerName + ": webRequestResult.HttpStatusCode: " + webRequestResult.HttpStatusCode.ToString(), callerName);
            if (!string.IsNullOrEmpty(webRequestResult.WebExceptionMessage))
                _logger.Log(callerName + ": webRequestResult.WebExceptionMessage: " + webRequestResult.WebExceptionMessage, callerName);
            _logger.Log(callerName + ": Finish", callerName);

            return new InstallCheckResult(true, beaconId);
        }

        /// <summary>
        /// In the URL these statuses are sent by name, e.g. "CANCELLED", not by number.
        /// </summary>
        public enum ExitStatus
        {
            SUCCESS = 0,
            SUCCESS_WPROB = 1,
            UPDATE = 2,
            CANCELLED = 3,
            FAILED = 4
        }

        /// <summary>
        /// Members after Default are numbered implicitly in order, starting from 1.
        /// </summary>
        public enum ExitReason
        {
            Default = 0,

            PartOfDomain, // 1
            TrialExpired, // 2
            TerminalServer, // 3

            PDFCreatorServerInstalled, // 4
            PDFCreatorInstalled, // 5
            MsiInstalled, // 6
            DotNetNotInstalled, // 7
            RunningPrograms, // 8
            RestartNecessary, // 9
            WrongCommandlineParameters, // 10
            RunNewSetupWithFailedCheckSum, // 11
            DontRunNewSetupWithFailedCheckSum, // 12
            RunNewSetup, // 13
            DownloadNewSetupCancelled, // 14
            AlreadyInstalled, // 15
            LicenseCheckFailed, // 16
            SystemPathCorrupt, // 17
            SystemPathRepaired, // 18
            EnvironmentPathCorrupt, // = 19
            EnvironmentPathRepaired, // = 20
            DotNetInstallationRestart, // = 21
            DotNetInstallationFailed, // = 22
            InCompatibleProgramInstalled, // = 23
            TerminalServerButNoMultiSession, // = 24
            EnterpriseMultiSession, // = 25
            UnsupportedArchitecture, // = 26
        }
    }
}
