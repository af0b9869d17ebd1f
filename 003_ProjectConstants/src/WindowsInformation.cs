/*
 * Supplies the registry key paths for both products and the newest Windows version recorded as
 * tested. Each getter builds a new value on every read.
 */
using System;

namespace ProjectConstants
{
    public static class WindowsInformation
    {
        public static string RegkeyHklmPDFCreator => @"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator";
        public static string RegkeyHklmPDFCreatorServer => @"HKEY_LOCAL_MACHINE\SOFTWARE\taldario\PDFCreator Server";

        public static Version LatestTestedWindowsVersion => new Version(10,0, 22621, 0);
    }
}
