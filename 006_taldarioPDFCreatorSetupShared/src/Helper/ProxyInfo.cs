/*
 * Proxy address and credentials that WebRequestSender uses for one request.
 */
using System.Net;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ProxyInfo
    {
        public string Url { get; set; }
        public NetworkCredential Credentials { get; set; }
    }
}
