namespace WixSharpHelpers;

public interface IInnoSetupHelper
{
    bool IsProductInstalled(string uninstallKey);
}
