namespace WixSharpHelpers;

using System.Collections.Generic;

public interface IPrinterHelper
{
    List<string> GetPdfCreatorPrinters();
}
