// Stand-in for the directory picker's DirectoryObject: the picked account.
namespace Tulpep.ActiveDirectoryObjectPicker
{
    public class DirectoryObject
    {
        public DirectoryObject(string name, string upn)
        {
            Name = name;
            Upn = upn;
        }

        public string Name { get; }

        public string Upn { get; }
    }
}
