/*
 * Classifies the Windows machine as a multi-session edition, an application-mode terminal server
 * or neither. It checks the registry edition ID first, then falls back to the suite mask that
 * GetVersionEx reports. IsTerminalServer is true for either server result. Off Windows, or when
 * the version call fails, the answer is NoTerminalServer.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Detects a Remote Desktop Session Host (terminal server) or a Windows multi-session edition.
    /// </summary>
    public class TerminalServerDetection : ITerminalServerDetection
    {
        /// <summary>
        /// These are suite mask bits from the Windows version info: terminal services present, and
        /// single-user remote desktop only.
        /// </summary>
        private const ushort VerSuiteTerminal = 0x0010;
        private const ushort VerSuiteSingleUserTs = 0x0100;

        /// <summary>
        /// Mirrors the native extended version info layout field by field. The order, the sizes and
        /// the 128-character inline string must match for marshalling.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OsVersionInfoEx
        {
            public int OSVersionInfoSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CSDVersion;
            public ushort ServicePackMajor;
            public ushort ServicePackMinor;
            public ushort SuiteMask;
            public byte ProductType;
            public byte Reserved;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetVersionEx(ref OsVersionInfoEx versionInfo);

        public bool IsTerminalServer()
        {
            return GetTerminalServerMode() != TerminalServerMode.NoTerminalServer;
        }

        public TerminalServerMode GetTerminalServerMode()
        {
            if (!OperatingSystem.IsWindows())
                return TerminalServerMode.NoTerminalServer;

            var editionId = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "EditionID", "")?.ToString();
            if (string.Equals(editionId, "ServerRdsh", StringComparison.OrdinalIgnoreCase))
                return TerminalServerMode.EnterpriseMultiSession;

            // The native call reads the size field to tell which structure it got, so that field
            // is set before the call.
            var versionInfo = new OsVersionInfoEx { OSVersionInfoSize = Marshal.SizeOf<OsVersionInfoEx>() };
            if (!GetVersionEx(ref versionInfo))
                return TerminalServerMode.NoTerminalServer;

            // Remote desktop for administration also sets the terminal bit, together with the
            // single-user bit. Mask 0x0010 gives true, while 0x0110 gives false.
            var isApplicationServer = (versionInfo.SuiteMask & VerSuiteTerminal) != 0 && (versionInfo.SuiteMask & VerSuiteSingleUserTs) == 0;
            return isApplicationServer ? TerminalServerMode.TerminalServer : TerminalServerMode.NoTerminalServer;
        }
    }
}
