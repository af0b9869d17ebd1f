/*
 * Stores setup tracking parameters as strings under a Parameters key below the edition's registry
 * settings path in HKEY_LOCAL_MACHINE, through the injected registry wrapper. Reads and writes
 * swallow every exception, so registry failures never reach callers.
 */
using SystemInterface.IO;
using SystemInterface.Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class PDFCreatorRegistryParams
    {
        public const string CampaignParameterName = "cmp";
        public const string TrafficSourceParameterName = "key1";
        public const string UuidParameterName = "key2";

        private readonly IRegistry _registry;
        private string _baseRegKey;

        public PDFCreatorRegistryParams(IEditionProperties editionProperties, IRegistry registry)
        {
            _baseRegKey = PathSafe.Combine("HKEY_LOCAL_MACHINE", editionProperties.RegistrySettingsPath,
                "Parameters");
            _registry = registry;
        }

        private void WriteRegKeySafe(string key, string name, string value)
        {
            try
            {
                _registry.SetValue(key, name, value);
            }
            catch
            {
                //ignore
            }
        }

        private string GetRegKeySafe(string key, string name, string defaultValue)
        {
            try
            {
                // A null result makes ToString throw, which is caught, so the default is returned.
                return _registry.GetValue(key, name, defaultValue).ToString();
            }
            catch
            {
                return defaultValue;
            }
        }

        public void WriteUuid(string value)
        {
            // The value is stored with a prefix, e.g. "abc" becomes "pdfc_abc".
            WriteRegKeySafe(_baseRegKey, UuidParameterName, "pdfc_" + value);
        }

        public void WriteCampaign(string campaign)
        {
            WriteRegKeySafe(_baseRegKey, CampaignParameterName, campaign);
        }

        public void WriteTrafficSource(string value)
        {
            // Only writes when the stored value is blank or unreadable, so the first non-blank
            // traffic source is kept.
            if (string.IsNullOrWhiteSpace(GetRegKeySafe(_baseRegKey, TrafficSourceParameterName, "")))
                WriteRegKeySafe(_baseRegKey, TrafficSourceParameterName, value);
        }
    }
}
