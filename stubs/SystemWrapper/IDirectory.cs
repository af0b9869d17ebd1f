// Stand-in for SystemInterface.IO.IDirectory: the System.IO.Directory members the project calls.
namespace SystemInterface.IO
{
    public interface IDirectory
    {
        void CreateDirectory(string path);

        void Delete(string path);
    }
}
