using System;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    /// Checks the account with a service logon, the logon type the PDFCreator service will use.
    /// </summary>
    public class ServiceLogonCheckHelper : IServiceLogonCheckHelper
    {
        private const int Logon32LogonService = 5;
        private const int Logon32ProviderDefault = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// "domain\user" and ".\user" are split at the backslash; a name like user@domain goes
        /// whole, without a domain.
        /// </summary>
        public bool CanLogon(string fullUserName, string password)
        {
            string domain = null;
            var userName = fullUserName;
            var separatorIndex = fullUserName.IndexOf('\\');
            if (separatorIndex >= 0)
            {
                domain = fullUserName.Substring(0, separatorIndex);
                userName = fullUserName.Substring(separatorIndex + 1);
            }

            if (!LogonUser(userName, domain, password, Logon32LogonService, Logon32ProviderDefault, out var token))
                return false;

            CloseHandle(token);
            return true;
        }

        public int GetLastWin32Error()
        {
            return Marshal.GetLastWin32Error();
        }
    }
}
