// Stand-in for SystemInterface.Microsoft.Win32.IRegistry: value access by full key name.
namespace SystemInterface.Microsoft.Win32
{
    public interface IRegistry
    {
        object GetValue(string keyName, string valueName, object defaultValue);

        void SetValue(string keyName, string valueName, object value);
    }
}
