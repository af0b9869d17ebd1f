namespace WixSharpHelpers;

using Microsoft.Deployment.WindowsInstaller;

public interface IProcessExecutor
{
    ActionResult ExecuteProcess(string path, string actionName, string arguments);
}
