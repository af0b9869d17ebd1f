/*
 * Builds download settings for an editor add-on for each channel. The consumer channel picks one
 * of two editors by enum value. The business and Ts variants share one endpoint and parameter set
 * and differ only in their config id. Every variant starts its parameter list with the same uid
 * entry.
 */
using taldario.PDFCreator.Setup.Shared;
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class PdfEditorDownloadPropertiesBuilder
    {
        /// <summary>
        /// The two editors differ in how parameters attach: the first uses an empty config prefix
        /// and "&amp;" as its parameter prefix, the second a product-code config prefix and
        /// "$params=". Any other enum value throws ArgumentException.
        /// </summary>
        public PdfEditorDownloadProperties GetPdfEditorDownloadPropertiesB2C(PdfEditor pdfEditor)
        {
            var additionalParams = new List<string>();
            additionalParams.Add("uid=1006694");

            if (pdfEditor == PdfEditor.PdfArchitect)
            {
                additionalParams.Add("wid=6800");
                additionalParams.Add("partner=creator_architect");
                return new PdfEditorDownloadProperties("https://download9.pdf-editor.example/get-app.aspx?", "EDITOR-B2C-CONFIG-ID", additionalParams, "", "&");
            }

            if (pdfEditor == PdfEditor.SodaPdf)
            {
                additionalParams.Add("wid=6537");
                additionalParams.Add("partner=creator_soda");
                return new PdfEditorDownloadProperties("https://download14-desktop.partner-editor.example/download.ashx?", "PARTNER-EDITOR-B2C-CONFIG-ID", additionalParams, "productcode=sodapdf$", "$params=");
            }

            throw new ArgumentException("Unknown PDFEditor");
        }

        /// <summary>
        /// Uses the three-argument constructor, so both prefix strings are empty.
        /// </summary>
        public PdfEditorDownloadProperties GetPdfEditorDownloadPropertiesB2B()
        {
            var additionalParams = new List<string>();
            additionalParams.Add("uid=1006694");
            additionalParams.Add("wid=6800");
            additionalParams.Add("partner=creator_architect");

            return new PdfEditorDownloadProperties("https://download8.pdf-editor.example/get-app.aspx?", "EDITOR-B2B-CONFIG-ID", additionalParams);
        }

        /// <summary>
        /// Identical to the business variant except for the config id.
        /// </summary>
        public PdfEditorDownloadProperties GetPdfEditorDownloadPropertiesTs()
        {
            var additionalParams = new List<string>();
            additionalParams.Add("uid=1006694");
            additionalParams.Add("wid=6800");
            additionalParams.Add("partner=creator_architect");

            return new PdfEditorDownloadProperties("https://download8.pdf-editor.example/get-app.aspx?", "EDITOR-TS-CONFIG-ID", additionalParams);
        }
    }
}
