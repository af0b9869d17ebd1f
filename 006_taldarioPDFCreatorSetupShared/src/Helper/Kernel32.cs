/*
 * Tells whether the computer is joined to a domain by asking the Windows network API for its join
 * status.
 */
using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Native Windows calls; on other systems the computer is never part of a domain.
    /// </summary>
    public class Kernel32 : IKernel32
    {
        /// <summary>
        /// This is the join status the API reports for a domain member. Any other value, such as
        /// workgroup or unjoined, gives false.
        /// </summary>
        private const int NetSetupDomainName = 3;

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetGetJoinInformation(string server, out IntPtr domain, out int status);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        public bool ComputerIsPartOfDomain()
        {
            if (!OperatingSystem.IsWindows())
                return false;

            // A nonzero return is an error code, and the call then counts as not joined.
            if (NetGetJoinInformation(null, out var domain, out var status) != 0)
                return false;

            // The API allocates the name buffer. Only the status is needed, so the buffer is freed
            // before returning.
            NetApiBufferFree(domain);
            return status == NetSetupDomainName;
        }
    }
}
