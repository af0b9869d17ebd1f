/*
 * Proxy address and login as editable strings. Each defaults to empty, but the three-argument
 * constructor stores whatever it gets, including null.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ProxySettings
    {
        public ProxySettings()
        {
        }

        public ProxySettings(string proxyAddress, string proxyUsername, string proxyPassword)
        {
            ProxyAddress = proxyAddress;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
        }

        public string ProxyAddress { get; set; } = "";
        public string ProxyUsername { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
    }
}
