using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// A customised Professional build: its name is "Custom" and its logo may carry a text.
    /// </summary>
    public class CustomEditionProperties : EditionPropertiesBase
    {
        public CustomEditionProperties(EditionCustomizations customizations)
        {
            SetLicensedEdition("Custom", PDFCreatorProductId.PDFCreatorProfessional, "");
            GetLicenseUrl = "";
            UpdateInfoUrl = "";
            CustomText = customizations?.CustomText ?? "";
            TrialExpireDate = customizations?.TrialExpireDate ?? "";
        }
    }
}
