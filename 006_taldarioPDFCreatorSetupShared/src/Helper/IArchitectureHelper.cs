/*
 * Abstraction returning the processor architecture type from System.Runtime.InteropServices.
 */
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IArchitectureHelper
    {
        Architecture GetArchitecture();
    }
}
