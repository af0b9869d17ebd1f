// Stand-in for the license validator's Activation: a confirmed activation of a license key. The stand-in license
// server never confirms one.
namespace taldario.LicenseValidator.Interface.Data
{
    public class Activation
    {
    }
}
