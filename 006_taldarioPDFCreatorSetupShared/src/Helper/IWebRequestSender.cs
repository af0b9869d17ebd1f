namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IWebRequestSender
    {
        /// <summary>
        /// Sends an HTTP GET, through the proxy when one is given. Never throws: failures are reported in the result.
        /// </summary>
        WebRequestResult SendRequest(string url, ProxyInfo proxy);
    }
}
