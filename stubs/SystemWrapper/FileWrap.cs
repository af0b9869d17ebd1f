// Stand-in for SystemWrapper.IO.FileWrap: delegates to System.IO.File.
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    public class FileWrap : IFile
    {
        public string ReadAllText(string path) => File.ReadAllText(path);

        public bool Exists(string path) => File.Exists(path);

        public void Delete(string path) => File.Delete(path);

        public void Copy(string sourceFileName, string destFileName, bool overwrite) => File.Copy(sourceFileName, destFileName, overwrite);
    }
}
