/*
 * Declares shared FeatureConstant records, each giving one installable feature a name, an
 * identifier and a description. The references cannot be reassigned, but the records' fields are
 * public and writable, so a change made through any reference is seen by every reader. Identifiers
 * are not unique across the set, because the main and server products reuse the same ones.
 */
namespace ProjectConstants
{
    public static class FeatureConstants
    {
        /// <summary>
        /// PDFCreator and PDFCreatorServer both carry Id MAINPROGRAM, so a lookup by Id alone
        /// cannot tell them apart. The two DESKTOP_SHORTCUT entries have the same problem.
        /// </summary>
        public static readonly FeatureConstant PDFCreator = new FeatureConstant
        {
            Name = "PDFCreator",
            Id = "MAINPROGRAM",
            Description = "PDFCreator main components",
        };

        public static readonly FeatureConstant PDFCreatorDesktopShortcut = new FeatureConstant
        {
            Name = "PDFCreator desktop shortcut",
            Id = "DESKTOP_SHORTCUT",
            Description = "PDFCreator desktop shortcut",
        };

        public static readonly FeatureConstant PDFCreatorServer = new FeatureConstant
        {
            Name = "PDFCreator Server",
            Id = "MAINPROGRAM",
            Description = "PDFCreator Server main components",
        };

        /// <summary>
        /// No Description is assigned, so this record keeps the field's initial value instead of a
        /// text like its sibling entries.
        /// </summary>
        public static readonly FeatureConstant PDFCreatorServerDesktopShortcut = new FeatureConstant
        {
            Name = "PDFCreator Server desktop shortcut",
            Id = "DESKTOP_SHORTCUT",
        };

        /// <summary>
        /// From here through LicenseManagementService, Name and Id hold the same text, except for
        /// HotFolder and the two desktop shortcut entries.
        /// </summary>
        public static readonly FeatureConstant Pdftools = new FeatureConstant
        {
            Name = "PDFTOOLS",
            Id = "PDFTOOLS",
            Description = "pdftools files"
        };

        public static readonly FeatureConstant PrinterHelper = new FeatureConstant
        {
            Name = "PRINTERHELPER",
            Id = "PRINTERHELPER",
            Description = "Installs the PDFCreator printer"
        };

        /// <summary>
        /// The member name is spelled differently from its Name and Id, so a text search for
        /// TRIAL_CHECK will not find the places that use this field.
        /// </summary>
        public static readonly FeatureConstant TrailCheck = new FeatureConstant
        {
            Name = "TRIAL_CHECK",
            Id = "TRIAL_CHECK",
            Description = "Trial check",
        };

        public static readonly FeatureConstant CheckInstall = new FeatureConstant
        {
            Name = "CheckInstall",
            Id = "CheckInstall",
            Description = "Removing this feature will cause the setup to malfunction",
        };

        public static readonly FeatureConstant GroupPolicyFiles = new FeatureConstant
        {
            Name = "GroupPolicyFiles",
            Id = "GroupPolicyFiles",
            Description = "Group policy files"
        };

        public static readonly FeatureConstant PdfArchitect = new FeatureConstant
        {
            Name = "PDFARCHITECT",
            Id = "PDFARCHITECT",
            Description = ""
        };

        /// <summary>
        /// Name is mixed case here while Id is upper case, so keep both exactly as written.
        /// </summary>
        public static readonly FeatureConstant HotFolder = new FeatureConstant
        {
            Name = "HotFolder",
            Id = "HOTFOLDER",
            Description = "HotFolder is an open source application to be used in combination with PDFCreator. It allows the creation of special folders on any computer, files added to these folders are automatically converted to PDF or image files using PDFCreator."
        };

        public static readonly FeatureConstant HotFolderDesktopShortcut = new FeatureConstant
        {
            Name = "HotFolder desktop shortcut",
            Id = "HOTFOLDER_DESKTOP_SHORTCUT",
            Description = "HotFolder desktop shortcut"
        };

        public static readonly FeatureConstant Images2PDF = new FeatureConstant
        {
            Name = "IMAGES2PDF",
            Id = "IMAGES2PDF",
            Description = "Images2PDF is a small tool that does what it says: convert images to PDF files - and it is very fast doing so. Just drag the images you would like to convert into Images2PDF, set the metadata and (optionally) compression."
        };

        public static readonly FeatureConstant Images2pdfDesktopShortcut = new FeatureConstant
        {
            Name = "Images2PDF desktop shortcut",
            Id = "IMAGES2PDF_DESKTOP_SHORTCUT",
            Description = "Images2PDF desktop shortcut"
        };

        public static readonly FeatureConstant LicenseCheck = new FeatureConstant
        {
            Name = "LICENSE_CHECK",
            Id = "LICENSE_CHECK",
            Description = "license check",
        };

        public static readonly FeatureConstant LicenseManagementService = new FeatureConstant
        {
            Name = "LICENSE_MANAGEMENT_SERVICE",
            Id = "LICENSE_MANAGEMENT_SERVICE",
            Description = "Service for maintaining valid activations",
        };
    }
}
