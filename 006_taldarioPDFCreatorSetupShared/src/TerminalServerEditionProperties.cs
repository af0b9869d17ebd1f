/*
 * The Terminal Server edition, configured only by SetLicensedEdition with its name and product ID.
 */
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class TerminalServerEditionProperties : EditionPropertiesBase
    {
        public TerminalServerEditionProperties()
        {
            SetLicensedEdition("Terminal Server", PDFCreatorProductId.PDFCreatorTerminalServer, "terminalserver");
        }
    }
}
