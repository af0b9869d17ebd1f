/*
 * Checks whether a user name and password can log on, exposing the last Win32 error.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IServiceLogonCheckHelper
    {
        bool CanLogon(string fullUserName, string password);

        int GetLastWin32Error();
    }
}
