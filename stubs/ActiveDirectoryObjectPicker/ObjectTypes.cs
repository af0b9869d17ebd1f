// Stand-in for the directory picker's ObjectTypes: which kinds of objects may be picked (the stand-in dialog ignores it).
using System;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    [Flags]
    public enum ObjectTypes
    {
        Users = 1
    }
}
