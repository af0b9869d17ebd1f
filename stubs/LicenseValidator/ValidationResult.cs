// Stand-in for the licence validator's ValidationResult: the outcome of a licence key syntax check.
namespace taldario.LicenseValidator.Interface.Tools
{
    public enum ValidationResult
    {
        Valid,
        InvalidSyntax
    }
}
