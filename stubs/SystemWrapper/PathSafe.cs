// Stand-in for SystemInterface.IO.PathSafe: path combining as System.IO.Path does it.
namespace SystemInterface.IO
{
    public static class PathSafe
    {
        public static string Combine(params string[] paths)
        {
            return System.IO.Path.Combine(paths);
        }
    }
}
