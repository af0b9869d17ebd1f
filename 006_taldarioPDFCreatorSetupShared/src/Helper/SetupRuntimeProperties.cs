/*
 * Holds the machine, proxy and runtime facts sent with the install check, fixed at construction in
 * get-only properties. The selected features sit in a private field and are read through
 * GetFeatures rather than a property.
 */
using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The machine and runtime facts for the install check request.
    /// </summary>
    public class SetupRuntimeProperties
    {
        private readonly string _features;

        /// <summary>
        /// Takes thirteen positional arguments, and many share the string or bool type. A swapped
        /// pair still compiles but sends wrong values.
        /// </summary>
        public SetupRuntimeProperties(string proxyName, string proxyUsername, string proxyPassword,
            bool latestPdfArchitectAlreadyInstalled, Version installedPdfArchitectVersion, string windowsVersion,
            string installedDotFrameworks, bool partOfDomain, string machineId, string features, SetupMode setupMode,
            Architecture architecture, TerminalServerMode terminalServerMode)
        {
            ProxyName = proxyName;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            LatestPdfArchitectAlreadyInstalled = latestPdfArchitectAlreadyInstalled;
            // Stored unchanged, so a null version, as MachineInfoHelper returns when none is
            // found, reaches the request as null.
            InstalledPdfArchitectVersion = installedPdfArchitectVersion;
            WindowsVersion = windowsVersion;
            InstalledDotFrameworks = installedDotFrameworks;
            PartOfDomain = partOfDomain;
            MachineId = machineId;
            _features = features;
            SetupMode = setupMode;
            Architecture = architecture;
            TerminalServerMode = terminalServerMode;
        }

        public string ProxyName { get; }
        public string ProxyUsername { get; }
        public string ProxyPassword { get; }
        public bool LatestPdfArchitectAlreadyInstalled { get; }
        public Version InstalledPdfArchitectVersion { get; }
        public string WindowsVersion { get; }
        public string InstalledDotFrameworks { get; }
        public bool PartOfDomain { get; }
        public string MachineId { get; }
        public SetupMode SetupMode { get; }
        /// <summary>
        /// This is the System.Runtime.InteropServices Architecture enum, with values such as X86,
        /// X64 and Arm64.
        /// </summary>
        public Architecture Architecture { get; }
        /// <summary>
        /// One of the three TerminalServerMode values that TerminalServerDetection reports.
        /// </summary>
        public TerminalServerMode TerminalServerMode { get; }

        /// <summary>
        /// The selected setup components, comma separated.
        /// </summary>
        public string GetFeatures()
        {
            return _features;
        }
    }
}
