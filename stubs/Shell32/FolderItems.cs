// Stand-in for the Shell32 COM interop: all items of a folder or .zip file (see ShellClass.cs).
namespace Shell32
{
    public class FolderItems
    {
        internal FolderItems(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }
    }
}
