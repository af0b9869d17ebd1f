/*
 * Immutable set of download settings: a base address, a config id, a list of extra parameters and
 * two prefix strings. The three-argument constructor sets both prefixes to empty. The parameter
 * list is stored by reference, so later changes to the caller's list show up here.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class PdfEditorDownloadProperties
    {
        public string BaseUrl { get; }
        public string ConfigId { get; }
        public List<string> AdditionalParams { get; }

        public string PreConfigIdStr { get; }
        public string PreParamStr { get; }

        public PdfEditorDownloadProperties(string baseUrl, string configId, List<string> additionalParams) : this(baseUrl, configId, additionalParams, "", "")
        {
        }

        public PdfEditorDownloadProperties(string baseUrl, string configId, List<string> additionalParams, string preConfigIdStr, string preParamStr)
        {
            BaseUrl = baseUrl;
            ConfigId = configId;
            AdditionalParams = additionalParams;
            PreConfigIdStr = preConfigIdStr;
            PreParamStr = preParamStr;
        }
    }
}
