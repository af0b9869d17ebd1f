/*
 * Runs the install check report with fixed machine facts and a recording web sender. It then
 * checks the URL sent, the proxy handed over and the beacon id read from the reply. Run builds the
 * runtime and install properties and calls RunInstallCheck; each test varies only the proxy, the
 * installed version or the given install id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class InstallCheckTests
    {
        /// <summary>
        /// One object answers all four machine-info interfaces, so the OS, framework, machine id,
        /// domain, terminal server and architecture fields of the report are fixed.
        /// </summary>
        private class MachineFacts : IMachineInfoHelper, IKernel32, ITerminalServerDetection, IArchitectureHelper
        {
            public Version GetInstalledPdfArchitectVersion() => null;
            public string GetWindowsVersionString() => "10.0.19045.0";
            public string GetInstalledDotNetSoftwareFrameworks() => "4.8.09032";
            public string GetMachineId() => "machine-1";
            public bool ComputerIsPartOfDomain() => true;
            public bool IsTerminalServer() => true;
            public TerminalServerMode GetTerminalServerMode() => TerminalServerMode.TerminalServer;
            public Architecture GetArchitecture() => Architecture.X64;
        }

        /// <summary>
        /// Remembers the last URL and proxy and returns Result, which by default is a reply
        /// carrying beacon id b-42.
        /// </summary>
        private class RecordingSender : IWebRequestSender
        {
            public WebRequestResult Result { get; set; } = new WebRequestResult { ResponseBody = "{\"beaconId\": \"b-42\"}" };
            public string Url { get; private set; }
            public ProxyInfo Proxy { get; private set; }

            public WebRequestResult SendRequest(string url, ProxyInfo proxy)
            {
                Url = url;
                Proxy = proxy;
                return Result;
            }
        }

        private readonly RecordingSender _sender = new RecordingSender();

        /// <summary>
        /// The 95.4-second duration is sent as the whole number 95, and the two component names are
        /// joined by an encoded comma.
        /// </summary>
        private InstallCheckResult Run(ProxySettings proxy, Version architectVersion = null, string installId = "")
        {
            var facts = new MachineFacts();
            var runtime = new SetupRuntimePropertiesBuilder(facts, facts, facts, facts)
                .BuildSetupRuntimeProperties(architectVersion, proxy, SetupMode.VerySilent, new List<string> { "HotFolder", "IMAGES2PDF" });
            var properties = new InstallCheckProperties(11, new Version(5, 2, 0, 7), "de", "UiLoaded=true", true, true,
                PdfArchitectSecondChance.Declined, false, true, 9, 3, installId);

            return new InstallCheck(_sender).RunInstallCheck(properties, runtime, "spring", InstallCheck.ExitStatus.SUCCESS,
                InstallCheck.ExitReason.Default, TimeSpan.FromSeconds(95.4));
        }

        [Fact]
        public void RunInstallCheck_SendsTheReportAndReadsTheBeaconId()
        {
            var result = Run(new ProxySettings());

            // With no installed version, b is 2 and there is no h parameter; with no given install
            // id there is no beacon_id.
            Assert.Equal("https://stats.example/check.php?product=11&version=5.2.0.7&ud=1&lang=de&b=2&d=0&e=1"
                + "&f=HotFolder%2cIMAGES2PDF&g=10.0.19045.0&i=2&j=2&k=4.8.09032&l=1&m=machine-1&n=spring&o=SUCCESS&q=9&r=95&s=3"
                + "&w=x64&x=1&y=0", _sender.Url);
            // Default proxy settings give no proxy at all.
            Assert.Null(_sender.Proxy);
            Assert.Equal("b-42", result.InstallId);
        }

        [Fact]
        public void RunInstallCheck_ReportsInstalledArchitectAndGivenBeaconId()
        {
            Run(new ProxySettings(), new Version(9, 1, 2, 3), "b-7");

            // Passing a version switches b to 3 and adds the version as h; a given id is appended
            // last as beacon_id.
            Assert.Contains("&b=3&", _sender.Url);
            Assert.Contains("&h=9.1.2.3&", _sender.Url);
            Assert.EndsWith("&beacon_id=b-7", _sender.Url);
        }

        /// <summary>
        /// An empty user name yields a proxy without credentials; with a user, the password goes
        /// along.
        /// </summary>
        [Theory]
        [InlineData("", null)]
        [InlineData("user", "user")]
        public void RunInstallCheck_HandsTheProxyToTheSender(string user, string expectedUser)
        {
            Run(new ProxySettings("http://proxy.test:8080", user, "secret"));

            Assert.Equal("http://proxy.test:8080", _sender.Proxy.Url);
            Assert.Equal(expectedUser, _sender.Proxy.Credentials?.UserName);
            Assert.Equal(expectedUser == null ? null : "secret", _sender.Proxy.Credentials?.Password);
        }

        [Fact]
        public void RunInstallCheck_WhenTheSenderReportsAnException_HasNoInstallId()
        {
            // A failed request yields no install id, and no exception is thrown.
            _sender.Result = new WebRequestResult { HadException = true, WebExceptionMessage = "no route" };

            var result = Run(new ProxySettings());

            Assert.Equal("", result.InstallId);
        }
    }
}
