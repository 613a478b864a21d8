// Stand-in for the Shell32 COM interop (Shell.Application), which Windows alone has: a folder or
// a .zip file opened with NameSpace, its Items(), and CopyHere, which extracts a .zip file's items
// into a folder, overwriting what is there.
namespace Shell32
{
    public class ShellClass
    {
        public Folder NameSpace(object vDir)
        {
            return new Folder(vDir.ToString());
        }
    }
}
