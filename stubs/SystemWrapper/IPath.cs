// Stand-in for SystemInterface.IO.IPath: the System.IO.Path members the project calls.
namespace SystemInterface.IO
{
    public interface IPath
    {
        string GetTempFileName();
    }
}
