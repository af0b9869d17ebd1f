/*
 * Declares machine-wide mutex names, each paired with a display name, and groups them into two
 * arrays. The Global\ prefix puts each name in the kernel's global namespace, which makes it
 * visible across all sessions.
 */
using System.Linq;

namespace ProjectConstants
{
    public static class MutexNames
    {
        public static readonly MutexName Msi = new MutexName(@"Global\_MSIExecute", "MSI");

        public static readonly MutexName PdfCreator = new MutexName(
            @"Global\PDFCreator-137a7751-1070-4db4-a407-83c1625762c7", "PDFCreator");

        /// <summary>
        /// Shares its display name with PdfCreator and is left out of both arrays below.
        /// </summary>
        public static readonly MutexName PdfCreatorStandby = new MutexName(
            @"Global\PDFCreator-Standby-137a7751-1070-4db4-a407-83c1625762c7", "PDFCreator");

        public static readonly MutexName HotFolder = new MutexName(
            @"Global\HotFolder-c89655c8-6664-47cc-a579-43602aff330f", "HotFolder");

        public static readonly MutexName Images2Pdf = new MutexName(
            @"Global\Images2PDF-84deb3bb-9466-46fe-926c-edefd11d0924", "Images2PDF");

        public static readonly MutexName PdfCreatorServer = new MutexName(
            @"Global\PDFCreatorServer-558714d1-ab51-424b-b7cf-4e78c0f3f9eb", "PDFCreator Server");

        /// <summary>
        /// Static initializers run in textual order, so this array must stay above
        /// KnownProgramMutexWithoutMsi. If it were moved below, it would still be null when that
        /// field filters it.
        /// </summary>
        public static readonly MutexName[] KnownProgramMutex = { Msi, PdfCreator, HotFolder, Images2Pdf, PdfCreatorServer };

        /// <summary>
        /// MutexName does not override equality, so != compares references. It removes exactly the
        /// Msi instance and leaves PdfCreator, HotFolder, Images2Pdf and PdfCreatorServer.
        /// </summary>
        public static readonly MutexName[] KnownProgramMutexWithoutMsi =
            KnownProgramMutex.Where(item => item != Msi).ToArray();
    }
}
