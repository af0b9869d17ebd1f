// Stand-in for the licence validator's LicenseKeySyntaxChecker with a plain rule of its own:
// a key is six groups of five letters or digits separated by dashes (a syntax rule, not a licence check).
using System.Linq;
using System.Text.RegularExpressions;

namespace taldario.LicenseValidator.Interface.Tools
{
    public class LicenseKeySyntaxChecker : ILicenseKeySyntaxChecker
    {
        private static readonly Regex KeyPattern = new Regex("^[A-Z0-9]{5}(-[A-Z0-9]{5}){5}$");

        /// <summary>
        /// Upper-cases the key and removes all white space; null becomes an empty key.
        /// </summary>
        public string NormalizeLicenseKey(string licenseKey)
        {
            if (licenseKey == null)
                return "";

            return new string(licenseKey.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
        }

        public ValidationResult ValidateLicenseKey(string licenseKey)
        {
            return KeyPattern.IsMatch(NormalizeLicenseKey(licenseKey)) ? ValidationResult.Valid : ValidationResult.InvalidSyntax;
        }
    }
}
