// Stand-in for SystemInterface.Diagnostics.IProcess: the System.Diagnostics.Process members the project calls.
namespace SystemInterface.Diagnostics
{
    public interface IProcess
    {
        int ExitCode { get; }

        void WaitForExit();
    }
}
