/*
 * The Professional edition, configured only by SetLicensedEdition with its name and product ID.
 */
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    public class ProfessionalEditionProperties : EditionPropertiesBase
    {
        public ProfessionalEditionProperties()
        {
            SetLicensedEdition("Professional", PDFCreatorProductId.PDFCreatorProfessional, "professional");
        }
    }
}
