/*
 * Version helper with fixed values: version 1.2.3 and the strings "1.2", "1.2.3" and "1.2.3.4678",
 * so previews show stable version text.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimePDFCreatorVersionHelper : IPDFCreatorVersionHelper
    {
        public Version GetApplicationVersion()
        {
            return new Version(1, 2, 3);
        }

        public string FormatWithTwoDigits()
        {
            return "1.2";
        }

        public string FormatWithThreeDigits()
        {
            return "1.2.3";
        }

        public string FormatWithBuildNumber()
        {
            return "1.2.3.4678";
        }
    }
}
