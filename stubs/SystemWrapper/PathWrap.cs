// Stand-in for SystemWrapper.IO.PathWrap: delegates to System.IO.Path.
using System.IO;
using SystemInterface.IO;

namespace SystemWrapper.IO
{
    public class PathWrap : IPath
    {
        public string GetTempFileName() => Path.GetTempFileName();
    }
}
