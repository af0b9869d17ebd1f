/*
 * Printer helper that finds no printers and returns a new empty list on every call.
 */
using System.Collections.Generic;
using WixSharpHelpers;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimePrinterHelper : IPrinterHelper
    {
        public List<string> GetPdfCreatorPrinters()
        {
            return new List<string>();
        }
    }
}
