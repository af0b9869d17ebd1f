/*
 * Process starter that launches nothing. The same-elevation overloads and CreateProcess return
 * null instead of a process, and the unelevated overloads just return, so URLs opened through the
 * URL command have no effect.
 */
using taldario.PDFCreator.Setup.Shared;
using SystemInterface.Diagnostics;
using System.Diagnostics;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeProcessStarter : IProcessStarter
    {

        public IProcess StartWithSameElevation(string fileName)
        {
            return null;
        }

        public IProcess StartWithSameElevation(string fileName, string arguments)
        {
            return null;
        }

        public IProcess StartWithSameElevation(ProcessStartInfo startInfo)
        {
            return null;
        }

        public void StartUnelevated(string fileName)
        {
        }

        public void StartUnelevated(string fileName, string arguments)
        {
        }

        public IProcess CreateProcess(ProcessStartInfo startInfo)
        {
            return null;
        }
    }
}
