/*
 * Sends a blocking GET with a new HttpClient for each call and fills a WebRequestResult from the
 * response or from any exception.
 */
using System;
using System.Net;
using System.Net.Http;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class WebRequestSender : IWebRequestSender
    {
        public WebRequestResult SendRequest(string url, ProxyInfo proxy)
        {
            var result = new WebRequestResult();
            try
            {
                var handler = new HttpClientHandler();
                // Without a proxy, the handler keeps its default proxy behaviour.
                if (proxy != null)
                {
                    handler.Proxy = new WebProxy(proxy.Url) { Credentials = proxy.Credentials };
                    handler.UseProxy = true;
                }

                using (var client = new HttpClient(handler))
                using (var response = client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    // A non-success status does not throw here. The code and body are still
                    // returned for the caller to check.
                    result.HttpStatusCode = response.StatusCode;
                    result.ResponseBody = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception ex)
            {
                // Catching every exception, such as an invalid URL or proxy address, keeps the
                // no-throw contract. The status may already be set if reading the body failed.
                result.HadException = true;
                result.WebExceptionMessage = ex.Message;
            }

            return result;
        }
    }
}
