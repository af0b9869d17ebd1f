/*
 * Holds the string keys used to read and write session properties. Because they are const fields,
 * each value is copied into every compiled caller, so a changed value takes effect only after
 * those callers are rebuilt. The string, not the member name, is the key, so search by the string
 * when tracing where a property is set.
 */
namespace ProjectConstants
{
    public static class SessionPropertyName
    {
        public const string Edition                     = "EDITION";
        public const string PdfArchitectAlreadyInstalledVersion = "PDFARCHITECT_ALREADY_INSTALLED_VERSION";
        /// <summary>
        /// Unlike most keys here, this one is mixed case. Keep its casing as written, since the
        /// exact string is the key.
        /// </summary>
        public const string TrialExpireDate             = "TrialExpireDate";
        public const string InstallDir                  = "INSTALLDIR";
        /// <summary>
        /// The key text differs from the member name, so searches for INIFILE will not find this
        /// member by name.
        /// </summary>
        public const string CustomIniFile               = "INIFILE";
        public const string PrinterNameList             = "PRINTERNAMELIST";
        public const string ProxyName                   = "PROXYNAME";
        public const string ProxyUserName               = "PROXYUSERNAME";
        public const string ProxyPassword               = "PROXYPASSWORD";
        public const string ServiceUsername             = "SERVICEUSERNAME";
        public const string ServicePassword             = "SERVICEPASSWORD";
        public const string DisableLicensingService     = "DISABLE_LICENSING_SERVICE";
        public const string WixSharpRuntimeData         = "WIXSHARP_RUNTIME_DATA";
        public const string UpdateCode                  = "UPDATECODE";
        public const string LicenseKey                  = "LICENSEKEY";
        public const string NoInstallCheck              = "NOINSTALLCHECK";
        public const string PdfCreatorProductId         = "PDFCREATORPRODUCTID";
        public const string PdfCreatorProductVersion    = "PDFCREATORPRODUCTVERSION";
        /// <summary>
        /// The stored key is longer than the member name suggests. Search by
        /// LANGUAGEISO2LETTERCODE.
        /// </summary>
        public const string LanguageIso2Code            = "LANGUAGEISO2LETTERCODE";
        public const string Campaign                    = "CAMPAIGN";
        /// <summary>
        /// Mixed case like TrialExpireDate, so it must be kept exactly as written.
        /// </summary>
        public const string ProductName                 = "ProductName";
        public const string UpdatePrinter               = "UPDATEPRINTER";
        public const string RegLicense                  = "REG_LICENSE";
        public const string RegLsa                      = "REG_LSA";
        public const string DontRevokeLicense           = "DONTREVOKELICENSE";
        public const string PdfCreatorServerServiceStatus = "PDFCREATOR_SERVER_SERVICE_STATUS";
        /// <summary>
        /// The key text differs from the member name, so searches for the stored property must use
        /// SETUP_START_TIME_TICKS.
        /// </summary>
        public const string SetupStartTime              = "SETUP_START_TIME_TICKS";
    }
}
