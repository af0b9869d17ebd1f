/*
 * Outcome of one GET. HttpStatusCode stays null when no response arrived.
 */
using System.Net;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class WebRequestResult
    {
        public string ResponseBody { get; set; } = "";
        public bool HadException { get; set; }
        public HttpStatusCode? HttpStatusCode { get; set; }
        public string WebExceptionMessage { get; set; } = "";
    }
}
