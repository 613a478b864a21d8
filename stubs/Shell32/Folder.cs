// Stand-in for the Shell32 COM interop: a folder, or a .zip file seen as one (see ShellClass.cs).
using System;
using System.IO;
using System.IO.Compression;

namespace Shell32
{
    public class Folder
    {
        private readonly string sPath;

        internal Folder(string path)
        {
            sPath = path;
        }

        public FolderItems Items()
        {
            return new FolderItems(sPath);
        }

        /// <summary>
        /// Extracts the items of a .zip file into this folder; the options (such as 20: no
        /// dialog, overwrite) are those the Shell takes, and files are always overwritten.
        /// </summary>
        public void CopyHere(object vItem, object vOptions)
        {
            Directory.CreateDirectory(sPath);
            using (ZipArchive zip = ZipFile.OpenRead(((FolderItems)vItem).Path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(sPath, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    if (entry.Name != string.Empty)
                        entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
