/*
 * Parses text as a boolean, returning the given default for null or unparsable input such as "1".
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class TermValidationHelper
    {
        public bool ParseBoolOrValue(string value, bool defaultValue)
        {
            if (!Boolean.TryParse(value, out var result))
                return defaultValue;

            return result;
        }
    }
}
