using System.Diagnostics;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;

namespace taldario.PDFCreator.Setup.Shared
{
    public class ProcessStarter : IProcessStarter
    {
        public IProcess StartWithSameElevation(ProcessStartInfo startInfo)
        {
            return new ProcessWrap(Process.Start(startInfo));
        }

        public IProcess StartWithSameElevation(string file, string arguments)
        {
            return StartWithSameElevation(new ProcessStartInfo(file, arguments));
        }

        /// <summary>
        /// Opens the file or URL through the shell with the rights of the starting user.
        /// </summary>
        public void StartUnelevated(string fileOrUrl)
        {
            Process.Start(new ProcessStartInfo(fileOrUrl) { UseShellExecute = true });
        }
    }
}
