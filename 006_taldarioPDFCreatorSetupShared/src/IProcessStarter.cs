using System.Diagnostics;
using SystemInterface.Diagnostics;

namespace taldario.PDFCreator.Setup.Shared
{
    /// <summary>
    /// Starts processes, documents and URLs, either at the setup's own elevation or unelevated.
    /// </summary>
    public interface IProcessStarter
    {
        IProcess StartWithSameElevation(ProcessStartInfo startInfo);

        IProcess StartWithSameElevation(string file, string arguments);

        void StartUnelevated(string fileOrUrl);
    }
}
