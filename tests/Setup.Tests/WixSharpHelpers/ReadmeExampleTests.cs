/*
 * Runs PrinterHelper's printer custom actions against an in-memory Windows Installer session the
 * way a host would, then checks what SessionPropertiesWrapper reads from that same session. The
 * install folder holds a shell script named PrinterHelper.exe, so the call UninstallPrinter makes
 * to it shows up in the arguments file the script writes.
 */
using System;
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using SystemWrapper.IO;
using taldario.PDFCreator.Setup.Shared.Helper;
using WixSharpHelpers;
using WixSharpHelpers.WindowsInstallerSession;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    public class ReadmeExampleTests
    {
        [Fact]
        public void ReadmeExample_HostRunsThePrinterCustomActions()
        {
            // The install folder holds a PrinterHelper.exe stand-in: a script that writes its arguments beside itself.
            var installDir = Directory.CreateTempSubdirectory().FullName;
            var printerHelperExe = Path.Combine(installDir, "PrinterHelper.exe");
            File.WriteAllText(printerHelperExe, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/arguments.txt\"\n");
            // The script needs the user execute bit to be started directly by its path.
            File.SetUnixFileMode(printerHelperExe, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

            // The host's part: the session that Windows Installer would hand to the custom actions.
            var session = new Session
            {
                ["INSTALLDIR"] = installDir,
                ["EDITION"] = "PDFCreator",
                ["PRINTERNAMELIST"] = @"PDFCreator\Invoices",
                ["WIXSHARP_RUNTIME_DATA"] = "UiLoaded=true"
            };
            // The Printer feature is set to install locally, which is what the Features list is
            // expected to report.
            session.Features.Add(new FeatureInfo { Name = "Printer", CurrentState = InstallState.Local });
            var printerHelper = new PrinterHelper(new PathWrap(), new FileWrap());

            // Without winspool the printer query fails; InstallPrinter logs that.
            printerHelper.InstallPrinter(session);
            Assert.Equal(ActionResult.Success, printerHelper.UninstallPrinter(new SessionWrapper(session)));
            // UninstallPrinter is expected to pass the single argument UninstallPrinter to the
            // helper executable.
            Assert.Equal("UninstallPrinter", File.ReadAllText(Path.Combine(installDir, "arguments.txt")).Trim());

            var properties = new SessionPropertiesWrapper(new SessionWrapper(session));
            // The UiLoaded=true entry in the runtime data makes the setup count as interactive.
            Assert.Equal(SetupMode.Interactive, properties.IsUiLoaded());
            Assert.Equal(new[] { "Printer" }, properties.Features);
            Directory.Delete(installDir, true);
        }
    }
}
