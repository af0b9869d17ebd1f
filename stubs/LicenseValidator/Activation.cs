// Stand-in for the licence validator's Activation: a confirmed activation of a licence key. The stand-in licence
// server never confirms one.
namespace taldario.LicenseValidator.Interface.Data
{
    public class Activation
    {
    }
}
