// Stand-in for the licence validator's Activation: a confirmed activation of a licence key.
namespace taldario.LicenseValidator.Interface.Data
{
    public class Activation
    {
        public Activation(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
