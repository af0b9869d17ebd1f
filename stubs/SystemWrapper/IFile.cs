// Stand-in for SystemInterface.IO.IFile: the System.IO.File members the project calls.
namespace SystemInterface.IO
{
    public interface IFile
    {
        string ReadAllText(string path);

        bool Exists(string path);

        void Delete(string path);

        void Copy(string sourceFileName, string destFileName, bool overwrite);
    }
}
