// Stand-in for the Windows Installer feature install states (only the states the project tells apart).
namespace Microsoft.Deployment.WindowsInstaller
{
    public enum InstallState
    {
        Absent,
        Local
    }
}
