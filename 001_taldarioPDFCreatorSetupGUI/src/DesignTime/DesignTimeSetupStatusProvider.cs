/*
 * Adds nothing to SetupStatusProvider; it only calls the parameterless base constructor.
 */
using SystemWrapper.IO;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeSetupStatusProvider : SetupStatusProvider
    {
        public DesignTimeSetupStatusProvider() : base()
        {
            
        }
    }
}
