// Stand-in for SystemWrapper.Microsoft.Win32.RegistryWrap: delegates to Microsoft.Win32.Registry (Windows only).
using System.Runtime.Versioning;
using SystemInterface.Microsoft.Win32;

namespace SystemWrapper.Microsoft.Win32
{
    [SupportedOSPlatform("windows")]
    public class RegistryWrap : IRegistry
    {
        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            return global::Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value)
        {
            global::Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
        }
    }
}
