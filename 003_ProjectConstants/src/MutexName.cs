/*
 * Immutable pair of a mutex name and a display name for that program.
 */
namespace ProjectConstants
{
    public class MutexName
    {
        public MutexName(string mutex, string displayName)
        {
            Mutex = mutex;
            DisplayName = displayName;
        }

        public string Mutex { get; }
        public string DisplayName { get; }
    }
}
