// Stand-in for SystemInterface.IEnvironment: the System.Environment members the project calls.
using System;

namespace SystemInterface
{
    public interface IEnvironment
    {
        string CommandLine { get; }

        OperatingSystem OSVersion { get; }

        void Exit(int exitCode);
    }
}
