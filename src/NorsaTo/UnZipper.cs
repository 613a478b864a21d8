using System.IO;
using System.IO.Compression;

namespace NorsaTo
{
    /// <summary>
    /// Unpacks a package.
    /// </summary>
    public static class UnZipper
    {
        /// <summary>
        /// Extracts every entry of the zip file into the folder, overwriting files already there.
        /// </summary>
        public static void UnZipTo(string sZipFile, string sDestDir)
        {
            using (ZipArchive zip = ZipFile.OpenRead(sZipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string sTarget = Path.Combine(sDestDir, entry.FullName);
                    if (entry.Name == string.Empty)
                    {
                        Directory.CreateDirectory(sTarget);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                    entry.ExtractToFile(sTarget, true);
                }
            }
        }
    }
}
