using System;

namespace ProjectConstants
{
    public static class ProductStrings
    {
        public static Guid UpgradeCodeGuidPDFCreator => new Guid("{00190582-D6FB-4770-B514-F83758FCD7A2}");
        public static Guid UpgradeCodeGuidPDFCreatorServer => new Guid("{00070886-1EFE-2B47-0A79-4950D5AA0BD8}");

        public static string ProductNamePDFCreator => "PDFCreator";
        public static string ProductNamePDFCreatorServer => "PDFCreator Server";

        /// <summary>
        /// ID of InnoSetup installer. Do not change
        /// </summary>
        public static string PDFCreatorInnoSetupInstallString => "{0001B4FD-9EA3-4D90-A79E-FD14BA3AB01D}";

        /// <summary>
        /// ID of InnoSetup installer. Do not change
        /// </summary>
        public static string PDFCreatorServerInnoSetupInstallString => "{00013F71-C7FF-4118-9E0E-74CFA425B71E}";
    }
}
