// Stand-in for the licence validator's LicenseError: why an activation was refused.
namespace taldario.LicenseValidator.Interface.Data
{
    public enum LicenseError
    {
        NoServerConnection,
        InvalidActivation
    }
}
