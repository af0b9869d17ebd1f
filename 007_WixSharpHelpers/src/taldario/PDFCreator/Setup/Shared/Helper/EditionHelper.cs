/*
 * Maps a product name to its edition properties object, ignoring letter case through ToLower. Any
 * name outside the five known ones throws ArgumentException, and a null name throws from ToLower
 * before the switch is reached.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Helper;

public static class EditionHelper
{
    public static IEditionProperties GetEditionProperties(string productName)
    {
        switch (productName.ToLower())
        {
            case "pdfcreator professional":
                return new ProfessionalEditionProperties();

            case "pdfcreator terminal server":
                return new TerminalServerEditionProperties();

            case "pdfcreator server":
                return new ServerEditionProperties();

            case "pdfcreator":
                return new FreeEditionProperties(null);

            case "pdfcreator custom":
                return new CustomEditionProperties(null);

            default:
                throw new ArgumentException(@"Unknown PDFCreator edition: " + productName);
        }
    }
}
