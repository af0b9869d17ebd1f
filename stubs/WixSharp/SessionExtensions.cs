// Stand-in for the WixSharp session extensions that the project calls.
using Microsoft.Deployment.WindowsInstaller;

namespace WixSharp
{
    public static class SessionExtensions
    {
        public static string Property(this Session session, string name)
        {
            return session[name];
        }

        /// <summary>
        /// Upgrading means the package found an older related product, which sets WIX_UPGRADE_DETECTED.
        /// </summary>
        public static bool IsUpgrading(this Session session)
        {
            return !string.IsNullOrEmpty(session["WIX_UPGRADE_DETECTED"]);
        }
    }
}
