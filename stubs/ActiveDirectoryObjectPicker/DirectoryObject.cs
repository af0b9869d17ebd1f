// Stand-in for the directory picker's DirectoryObject: the picked account.
namespace Tulpep.ActiveDirectoryObjectPicker
{
    public class DirectoryObject
    {
        public string Name { get; init; }

        public string Upn { get; init; }
    }
}
