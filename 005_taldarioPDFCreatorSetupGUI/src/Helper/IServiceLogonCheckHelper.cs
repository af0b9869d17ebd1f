/*
 * Tests logon with a full user name and a password, and returns the last Win32 error code as an
 * int.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IServiceLogonCheckHelper
    {
        bool CanLogon(string fullUserName, string password);

        int GetLastWin32Error();
    }
}
