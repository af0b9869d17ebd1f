/*
 * Turns a JSON string into a list of ReleaseInfo entries.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IReleaseInfoParser
    {
        List<ReleaseInfo> Parse(string json);
    }
}
