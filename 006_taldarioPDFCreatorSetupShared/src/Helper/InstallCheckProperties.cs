/*
 * Holds the setup's values for the install check request in a fixed form: the constructor copies
 * each argument into a get-only property, so nothing can change them after creation. No argument
 * is checked, so a null string or a null version passes through unchanged.
 */
using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The setup's own data for the install check request.
    /// </summary>
    public class InstallCheckProperties
    {
        /// <summary>
        /// Most arguments are positional ints, strings and bools of the same type. Swapping two of
        /// them, such as update and expertMode or lastPageId and setupProgramId, still compiles but
        /// stores the wrong facts.
        /// </summary>
        public InstallCheckProperties(int pdfcreatorProductId, Version pdfcreatorProductVersion, string languageIso2LetterCode,
            string wixsharpRuntimeData, bool update, bool pdfArchitectInSetupInstalled,
            PdfArchitectSecondChance pdfArchitectInstalledWithSecondChance, bool serverInstallation, bool expertMode,
            int lastPageId, int setupProgramId, string installId)
        {
            PdfcreatorProductId = pdfcreatorProductId;
            PdfcreatorProductVersion = pdfcreatorProductVersion;
            LanguageIso2LetterCode = languageIso2LetterCode;
            WixsharpRuntimeData = wixsharpRuntimeData;
            Update = update;
            PdfArchitectInSetupInstalled = pdfArchitectInSetupInstalled;
            PdfArchitectInstalledWithSecondChance = pdfArchitectInstalledWithSecondChance;
            ServerInstallation = serverInstallation;
            ExpertMode = expertMode;
            LastPageId = lastPageId;
            SetupProgramId = setupProgramId;
            InstallId = installId;
        }

        public int PdfcreatorProductId { get; }
        public Version PdfcreatorProductVersion { get; }
        public string LanguageIso2LetterCode { get; }
        public string WixsharpRuntimeData { get; }
        public bool Update { get; }
        public bool PdfArchitectInSetupInstalled { get; }
        public PdfArchitectSecondChance PdfArchitectInstalledWithSecondChance { get; }
        public bool ServerInstallation { get; }
        public bool ExpertMode { get; }
        public int LastPageId { get; }
        public int SetupProgramId { get; }
        public string InstallId { get; }
    }
}
