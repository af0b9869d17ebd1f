/*
 * Assembles a SetupRuntimeProperties by combining the caller's version, proxy, mode and features
 * with machine facts from injected helpers. These facts are the Windows version, .NET frameworks,
 * domain membership, machine id, architecture and terminal server mode.
 */
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class SetupRuntimePropertiesBuilder : ISetupRuntimePropertiesBuilder
    {
        private readonly IMachineInfoHelper _machineInfoHelper;
        private readonly IArchitectureHelper _architectureHelper;
        private readonly ITerminalServerDetection _terminalServerDetection;
        private readonly IKernel32 _kernel32;

        public SetupRuntimePropertiesBuilder(IMachineInfoHelper machineInfoHelper, IKernel32 kernel32, ITerminalServerDetection terminalServerDetection, IArchitectureHelper architectureHelper)
        {
            _machineInfoHelper = machineInfoHelper;
            _architectureHelper = architectureHelper;
            _terminalServerDetection = terminalServerDetection;
            _kernel32 = kernel32;
        }

        public SetupRuntimeProperties BuildSetupRuntimeProperties(Version alreadyInstalledPdfArchitectVersion, ProxySettings proxySettings, SetupMode setupMode, IList<string> features)
        {
            // A null version becomes 0.0.0, so the comparison below yields false and InstallCheck
            // omits the installed-version key because its major is 0.
            if (alreadyInstalledPdfArchitectVersion == null)
                alreadyInstalledPdfArchitectVersion = new Version(0, 0, 0);

            // For example, 9.2 or 10.0 counts as latest, while 8.5 does not.
            var latestPdfArchitectAlreadyInstalled = (alreadyInstalledPdfArchitectVersion.Major >= PdfArchitectDownloadConstants.PdfArchitectMajorVersion);

            // proxySettings and features must be non-null because both are used directly. Features
            // are joined with commas, e.g. ["a","b"] becomes "a,b", and an empty list gives an
            // empty string.
            return new SetupRuntimeProperties(proxySettings.ProxyAddress, proxySettings.ProxyUsername,
                proxySettings.ProxyPassword, latestPdfArchitectAlreadyInstalled, alreadyInstalledPdfArchitectVersion,
                _machineInfoHelper.GetWindowsVersionString(), _machineInfoHelper.GetInstalledDotNetSoftwareFrameworks(),
                _kernel32.ComputerIsPartOfDomain(), _machineInfoHelper.GetMachineId(), string.Join(",", features),
                setupMode, _architectureHelper.GetArchitecture(), _terminalServerDetection.GetTerminalServerMode());
        }
    }
}
