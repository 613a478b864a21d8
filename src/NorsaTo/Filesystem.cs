/*
 * Copies a directory tree. It creates the destination folder, then walks the source entries,
 * recursing into each subfolder and overwriting same-named files.
 */
using System;
using System.IO;

namespace NorsaTo
{
    /// <summary>
    /// 文件系统
    /// </summary>
    public class Filesystem
    {
        /// <summary>
        /// 转移目录文件
        /// </summary>
        /// <param name="src">原路径</param>
        /// <param name="dst">目标路径</param>
        public static void copyDirectory(String src, String dst)
        {
            // The separator is needed because child paths are built by plain concatenation:
            // without it, "C:\out" plus "a.txt" would become "C:\outa.txt".
            if (dst[dst.Length - 1] != Path.DirectorySeparatorChar) dst = dst + Path.DirectorySeparatorChar;
            if (!Directory.Exists(dst)) Directory.CreateDirectory(dst);
            String[] fileList = Directory.GetFileSystemEntries(src);
            foreach (String file in fileList)
            {
                // Subfolders are copied recursively into a folder of the same name under dst, so
                // the whole nested tree is reproduced.
                if (Directory.Exists(file))
                    copyDirectory(file, dst + Path.GetFileName(file));
                else
                    File.Copy(file, dst + Path.GetFileName(file), true);
            }
        }
    }
   
}
