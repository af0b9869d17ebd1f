/*
 * Runs an executable with a hidden window and its own folder as the working directory, and turns
 * the outcome into a Windows Installer ActionResult. Failure comes only when the file is missing
 * or when the process is still running after 60 seconds, in which case it is killed; the exit code
 * is never checked.
 */
namespace WixSharpHelpers;

using Microsoft.Deployment.WindowsInstaller;
using NLog;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Diagnostics;
using System.IO;

public class ProcessExecutor : IProcessExecutor
{
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public ActionResult ExecuteProcess(string path, string actionName, string arguments)
    {
        _logger.Log("Start", actionName);
        var result = ActionResult.Success;
        _logger.Log(path, actionName);
        _logger.Log("arguments: " + arguments, actionName);
        // The existence check comes before starting, so a missing file yields Failure instead of
        // an exception from Process.Start.
        if (!File.Exists(path))
        {
            _logger.Log($"\"{path}\" doesn't exist!:", actionName);

            return ActionResult.Failure;
        }
        using var p = new System.Diagnostics.Process();

        p.StartInfo.FileName = path;

        var directory = Path.GetDirectoryName(path);
        // A path with no directory part leaves the working directory at its default.
        if (!string.IsNullOrEmpty(directory))
            p.StartInfo.WorkingDirectory = directory;

        p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        p.StartInfo.Arguments = arguments;
        p.Start();
        // Wait 60 seconds for the process to exit
        if (p.WaitForExit(60000) == false)
        {
            _logger.Log("Process hangs longer than 60 seconds!", actionName);
            _logger.Log("Try to kill the process.", actionName);
            p.Kill();
            _logger.Log("Process killed.", actionName);
            result = ActionResult.Failure;
        }
        _logger.Log("ActionResult: " + result.ToString(), actionName);
        _logger.Log("End", actionName);
        return result;
    }
}
