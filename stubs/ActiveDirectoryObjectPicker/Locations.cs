// Stand-in for the directory picker's Locations: where objects may be picked from (the stand-in dialog ignores it).
using System;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    [Flags]
    public enum Locations
    {
        LocalComputer = 1,
        JoinedDomain = 2,
        All = LocalComputer | JoinedDomain
    }
}
