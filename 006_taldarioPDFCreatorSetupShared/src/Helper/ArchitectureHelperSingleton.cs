/*
 * Reports the operating system's processor architecture and checks an architecture against two
 * fixed lists. Both lists are built once in the constructor and wrapped read-only, so membership
 * checks give the same answer for the life of an instance. The static Instance is created when the
 * type initializes, and the protected constructor leaves subclasses able to create their own
 * instances.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ArchitectureHelperSingleton : IArchitectureHelper
    {
        public static ArchitectureHelperSingleton Instance { get; } = new ArchitectureHelperSingleton();

        public readonly ReadOnlyCollection<Architecture> SupportedArchitectures;
        public readonly ReadOnlyCollection<Architecture> UnsupportedArchitectures;

        protected ArchitectureHelperSingleton()
        {
            var supportedArchitectures = new List<Architecture>() {
                Architecture.X64,
                Architecture.X86,
                Architecture.Arm64
            };
            SupportedArchitectures = new ReadOnlyCollection<Architecture>(supportedArchitectures);

            var unsupportedArchitectures = new List<Architecture>() {
                Architecture.Arm
            };
            UnsupportedArchitectures = new ReadOnlyCollection<Architecture>(unsupportedArchitectures);
        }

        public Architecture GetArchitecture()
        {
            // Reports the operating system's architecture, not the process's: a 32-bit process on
            // 64-bit Windows still gets X64.
            return RuntimeInformation.OSArchitecture;
        }

        public bool IsSupportedArchitecture(Architecture architecture)
        {
            return SupportedArchitectures.Contains(architecture);
        }

        /// <summary>
        /// An architecture in neither list, which is any value besides the four listed, makes this
        /// check and IsSupportedArchitecture both return false.
        /// </summary>
        public bool IsUnsupportedArchitecture(Architecture architecture)
        {
            return UnsupportedArchitectures.Contains(architecture);
        }
    }
}
