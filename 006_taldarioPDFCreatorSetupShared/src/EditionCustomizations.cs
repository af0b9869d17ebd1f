namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// Values a customised build of the Free or Custom edition may set; null parts keep the edition's defaults.
    /// </summary>
    public class EditionCustomizations
    {
        public EditionCustomizations(string campaign, string customText, string trialExpireDate)
        {
            Campaign = campaign;
            CustomText = customText;
            TrialExpireDate = trialExpireDate;
        }

        public string Campaign { get; }
        public string CustomText { get; }
        public string TrialExpireDate { get; }
    }
}
