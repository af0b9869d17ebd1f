namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// A licence state with the translated text that is shown for it.
    /// </summary>
    public class LicenseStatus
    {
        public LicenseStatus(bool valid, string statusString, ActivationMethod activationMethod = ActivationMethod.Online)
        {
            LicenseIsValid = valid;
            StatusString = statusString;
            ActivationMethod = activationMethod;
        }

        public bool LicenseIsValid { get; }
        public string StatusString { get; }
        public ActivationMethod ActivationMethod { get; }
    }
}
