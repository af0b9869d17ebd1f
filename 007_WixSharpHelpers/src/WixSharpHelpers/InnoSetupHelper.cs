namespace WixSharpHelpers;

using SystemInterface.Microsoft.Win32;
using SystemWrapper.Microsoft.Win32;

/// <summary>
/// Finds Inno Setup installs by their uninstall key "&lt;AppId&gt;_is1" in the 64-bit and the 32-bit view of
/// HKEY_LOCAL_MACHINE; the key's DisplayName is the installed product's name.
/// </summary>
public class InnoSetupHelper : IInnoSetupHelper
{
    private const string UninstallKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
    private const string UninstallKey32 = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

    private readonly IRegistry _registry;

    public InnoSetupHelper() : this(new RegistryWrap())
    {
    }

    public InnoSetupHelper(IRegistry registry)
    {
        _registry = registry;
    }

    public bool IsProductInstalled(string uninstallKey)
    {
        return GetInstalledProductName(uninstallKey) != null;
    }

    /// <summary>
    /// The AppId is passed without "_is1"; null when no install is found.
    /// </summary>
    public string GetInstalledProductName(string uninstallKey)
    {
        var keyName = uninstallKey + "_is1";
        return (_registry.GetValue(UninstallKey + keyName, "DisplayName", null)
                ?? _registry.GetValue(UninstallKey32 + keyName, "DisplayName", null)) as string;
    }
}
