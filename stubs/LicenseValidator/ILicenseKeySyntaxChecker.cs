// Stand-in for the licence validator's ILicenseKeySyntaxChecker: normalises and checks the form of a key.
namespace taldario.LicenseValidator.Interface.Tools
{
    public interface ILicenseKeySyntaxChecker
    {
        string NormalizeLicenseKey(string licenseKey);

        ValidationResult ValidateLicenseKey(string licenseKey);
    }
}
