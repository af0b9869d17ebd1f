/*
 * Checks that ProcessExecutor.ExecuteProcess reports Success when the process starts and ends,
 * even with exit code 3, and Failure when the executable path does not exist.
 */
using System.IO;
using Microsoft.Deployment.WindowsInstaller;
using WixSharpHelpers;
using Xunit;

namespace Setup.Tests.WixSharpHelpers
{
    public class ProcessExecutorTests
    {
        [Fact]
        public void ExecuteProcess_AProcessThatRunsAndEndsIsSuccess_WhateverItsExitCode()
        {
            Assert.Equal(ActionResult.Success, new ProcessExecutor().ExecuteProcess("/bin/sh", "Test", "-c \"exit 3\""));
        }

        [Fact]
        public void ExecuteProcess_MissingFileIsFailure()
        {
            // The random directory is never created, so the path cannot exist.
            var missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "PrinterHelper.exe");

            Assert.Equal(ActionResult.Failure, new ProcessExecutor().ExecuteProcess(missing, "Test", ""));
        }
    }
}
