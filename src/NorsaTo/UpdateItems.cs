/*
 * Installs one downloaded package per call from the configured download folder, choosing the
 * action by file extension. An .exe is run and awaited. A .zip is extracted into a temporary
 * folder, and then either its files are copied into the user's Personal folder or the commands
 * listed for it are run from that folder. Every install method overwrites the shared _Success
 * flag; InstallItem also writes "Y" or "N" into element 10 of the caller's item array, while the
 * other methods return an exit code where 0 means success. InstallItem treats exit codes 0 and 1
 * as success, but InstallDriver accepts only 0.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Cryptography;
using SolneRen;

namespace NorsaTo
{
    /// <summary>
    /// An instance keeps state across calls: bCancel is read only by InstallItem, and _Success is
    /// replaced by each install call, so read it right after the call it describes. Because
    /// _Success is volatile, another thread reading it sees the latest write.
    /// </summary>
    internal class UpdateItems
    {
        /// <summary>
        /// 是否中断安装
        /// </summary>
        public bool bCancel = false;

        /// <summary>
        /// 安装项目总数
        /// </summary>
        public int iCount = 0;

        /// <summary>
        /// 现在已经安装的数量
        /// </summary>
        public int iNow = 0;

        /// <summary>
        /// 进程
        /// </summary>
        public Process oProcess;

        /// <summary>
        /// 是否成功
        /// </summary>
        public volatile bool _Success = false;

        /// <summary>
        /// 安装每一个项目,根据不同的类型，进行
        /// 不同的安装操作
        /// exe，执行
        /// Zip，解压缩，然后根据类型处理：
        /// M，拷贝文件
        /// B，不做处理
        /// 其他，执行指定的命令
        /// </summary>
        /// <param name="saTmp"></param>
        public void InstallItem(ref string[] saTmp, ref Config oConfig)
        {
            // This extraction folder, the same TEMPDIR under the download path, is shared with
            // InstallDoc and InstallBIOS. Its contents are deleted at the end of a successful .zip
            // install.
            string szUnzipPath = Path.Combine(oConfig.sDownloadTmpPath, oConfig.TEMPDIR);
            // When cancelled, the method does nothing, and saTmp[10] and _Success keep their
            // previous values.
            if (!bCancel)
            {
                // saTmp[2] holds the package file name, taken relative to the download temp
                // folder.
                string szFile = Path.Combine(oConfig.sDownloadTmpPath, saTmp[2]);
                FileInfo oFileInfo = new FileInfo(szFile);

                // Upper-casing with the culture from Common makes the checks below
                // case-insensitive, so "setup.Exe" matches ".EXE". Any extension other than .exe
                // or .zip leaves saTmp[10] unchanged.
                string szFileExtName = oFileInfo.Extension.ToUpper(Common.stCultureInfo_enUS);

                oFileInfo = null;
                int iExitCode = 0;
                if (szFileExtName == ".EXE")
                {
                    // The process is kept in the public oProcess field, so other holders of this
                    // object can reach it while WaitForExit blocks this thread.
                    oProcess = new Process();
                    oProcess.StartInfo.FileName = szFile;
                    oProcess.Start();
                    oProcess.WaitForExit();
                    iExitCode = oProcess.ExitCode;
                    // Exit codes 0 and 1 both count as success. For example, exit code 5 gives
                    // "N".
                    saTmp[10] = (iExitCode == 0) || (iExitCode == 1) ? "Y" : "N";
                    _Success = saTmp[10] == "Y";
                }
                else if (szFileExtName == ".ZIP")
                {
                    bool IsErr = false;
                    string szMsg = string.Empty;

                    // A missing package throws with a message built from saTmp[13], so neither
                    // saTmp[10] nor _Success is set for that item.
                    FileInfo _FileInfo = new FileInfo(szFile);
                    if (!_FileInfo.Exists)
                    {
                        szMsg = string.Format("{0}檔案位子錯誤", saTmp[13]);
                        IsErr = true;
                    }

                    if (!IsErr)
                    {
                        if (!Directory.Exists(szUnzipPath))
                        {
                            Directory.CreateDirectory(szUnzipPath);
                        }

                        // Extraction errors are not caught here and leave the method before any
                        // result is recorded.
                        UnZipper.UnZipTo(szFile, szUnzipPath);
                    }
                    else
                    {
                        throw new Exception(szMsg);
                    }

                    //判断安装类型
                    if (saTmp[0] == "M")
                    {
                        //复制可执行文件
                        DirectoryInfo oDir = new DirectoryInfo(szUnzipPath);
                        // For type "M", only the top-level files of the extraction folder are
                        // copied into Personal, overwriting files of the same name; subfolders are
                        // skipped.
                        FileInfo[] oFiles = oDir.GetFiles();
                        foreach (FileInfo file in oFiles)
                        {
                            file.CopyTo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + file.Name, true);
                        }
                        oFiles = null;
                        oDir = null;
                        iExitCode = 0;
                    }
                    else if (saTmp[0] == "B")
                    {
                        // Type "B" only extracts the package, which counts as success.
                        iExitCode = 0;
                    }
                    else
                    {
                        // saTmp[7] lists commands separated by '§', and "-" means there are none.
                        // In that case iExitCode stays 0 and the item is marked successful.
                        string sExcuteCmd = saTmp[7];
                        if (sExcuteCmd != "-")
                        {
                            // Every command runs in turn with the "runas" verb from the extraction
                            // folder, and iExitCode keeps only the last one's code. For "a.exe §
                            // b.cmd", if a exits with 5 and b with 0, the result is 0 and the item
                            // succeeds.
                            foreach (string sCMD in sExcuteCmd.Split('§'))
                            {
                                LogNRegistry.Log2File(string.Empty, sCMD, "ExcuteCmd");
                                string sExcuteString = sCMD.Trim();
                                if (sExcuteString != String.Empty)
                                {
                                    string sCmd1;
                                    // SplitFileCmd returns the program part of the command, used
                                    // as FileName, and places the rest in sCmd1, used as
                                    // Arguments.
                                    string sFileName1 = Common.SplitFileCmd(sExcuteString, out sCmd1);

                                    ProcessStartInfo oProcSI = new ProcessStartInfo();
                                    oProcSI.UseShellExecute = true;
                                    oProcSI.WorkingDirectory = szUnzipPath;
                                    oProcSI.FileName = sFileName1;
                                    oProcSI.Verb = "runas";
                                    oProcSI.Arguments = sCmd1;
                                    try
                                    {
                                        Process oProcess1 = Process.Start(oProcSI);
                                        oProcess1.WaitForExit();
                                        iExitCode = oProcess1.ExitCode;
                                    }
                                    catch
                                    {
                                        // Any exception while starting or waiting for a command
                                        // yields -1 and skips the remaining commands, so the item
                                        // is marked "N".
                                        iExitCode = -1;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    try
                    {
                        if ((iExitCode == 0) || (iExitCode == 1))
                        {
                            saTmp[10] = "Y";
                            _Success = true;
                        }
                        else
                        {
                            _Success = false;
                            saTmp[10] = "N";
                        }
                        // The result is recorded before deletion. If the delete fails, the
                        // exception is rethrown but saTmp[10] and _Success already hold the
                        // outcome.
                        Directory.Delete(szUnzipPath, true);
                    }
                    catch (Exception oExp)
                    {
                        throw oExp;
                    }
                }
            }
        }

        /// <summary>
        /// 安装驱动程序
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sExcuteCmd"></param>
        public int InstallDriver(ref string sFileName, ref string sExcuteCmd, ref Config oConfig)
        {
            // Starting at 1 means a .zip whose command list runs nothing, such as "-", ends as a
            // failure with return value 1.
            int iExitCode = 1;
            _Success = false;

            string szFile = Path.Combine(oConfig.sDownloadTmpPath, sFileName);
            FileInfo oFileInfo = new FileInfo(szFile);
            string szUnzipPath = oConfig.szUnzipTmpDir;
            DateTime dtNow = System.DateTime.UtcNow;
            long lFileTime = dtNow.ToFileTimeUtc();

            // The folder is named after the current UTC file time, so each call extracts into a
            // fresh subfolder of szUnzipTmpDir instead of the shared TEMPDIR.
            szUnzipPath = Path.Combine(szUnzipPath, lFileTime.ToString());

            string szFileExtName = oFileInfo.Extension.ToUpper(Common.stCultureInfo_enUS);
            string szFileExtName2 = oFileInfo.Extension.ToLower(Common.stCultureInfo_enUS);
            oFileInfo = null;
            // Together, the two comparisons accept the .exe extension in any letter case.
            if ((szFileExtName == ".EXE") || (szFileExtName2 == ".exe"))
            {
                // The .exe runs elevated from the download folder, and its own exit code is
                // returned. Only 0 sets _Success, and a start failure returns 1.
                ProcessStartInfo oProcSI = new ProcessStartInfo();
                oProcSI.UseShellExecute = true;
                oProcSI.WorkingDirectory = oConfig.sDownloadTmpPath;
                oProcSI.FileName = szFile;
                oProcSI.Verb = "runas";
                try
                {
                    Process oProcess1 = Process.Start(oProcSI);
                    oProcess1.WaitForExit();
                    _Success = oProcess1.ExitCode == 0;
                    return oProcess1.ExitCode;
                }
                catch
                {
                    _Success = false;
                    return 1;
                }
            }
            else if ((szFileExtName == ".ZIP") || (szFileExtName2 == ".zip"))
            {
                if (!Directory.Exists(szUnzipPath))
                {
                    Directory.CreateDirectory(szUnzipPath);
                }
                // Extraction is not wrapped in try, so its exceptions reach the caller.
                UnZipper.UnZipTo(szFile, szUnzipPath);
                //判断安装类型
                string sExcuteCmd1 = sExcuteCmd;
                if (sExcuteCmd1 != "-")
                {
                    foreach (string sCMD in sExcuteCmd1.Split('§'))
                    {
                        LogNRegistry.Log2File(string.Empty, sCMD, "ExcuteCmd");
                        string sExcuteString = sCMD.Trim();
                        // Blank entries and entries without a '.' are skipped and do not change
                        // iExitCode.
                        if (sExcuteString != String.Empty && sExcuteString.Contains("."))
                        {
                            string sCmd2;
                            string sFileName2 = Common.SplitFileCmd(sExcuteString, out sCmd2);
                            LogNRegistry.Log2File(string.Empty, "SFileStr=" + sExcuteString + ", sCmd=" + sCmd2, "InstallDriver");
                            ProcessStartInfo oProcSI = new ProcessStartInfo();
                            // Commands run with a hidden window.
                            oProcSI.WindowStyle = ProcessWindowStyle.Hidden;
                            oProcSI.UseShellExecute = true;

                            // A program name containing "pnputil" is used as given, so the shell
                            // resolves it. Batch files and other programs are joined to the
                            // extraction folder instead; Path.Combine returns the second part
                            // unchanged when it is already rooted.
                            if (sFileName2.ToLower(Common.stCultureInfo_enUS).Contains("pnputil"))
                            {
                                LogNRegistry.Log2File(string.Empty, "PnpUtil Command Path = " + sFileName2, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "Argument = " + sCmd2, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "WorkingDirectory = " + szUnzipPath, "UpdateItem.InstallDriver()");
                                oProcSI.WorkingDirectory = szUnzipPath;
                                oProcSI.FileName = sFileName2;
                            }
                            else if (sFileName2.ToLower(Common.stCultureInfo_enUS).Contains(".cmd") ||
                                    sFileName2.ToLower(Common.stCultureInfo_enUS).Contains(".bat"))
                            {
                                string szPath = Path.Combine(szUnzipPath, sFileName2);
                                oProcSI.FileName = szPath.Replace("\\", "\\");

                                LogNRegistry.Log2File(string.Empty, "Batch Path = " + szPath, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "Argument = " + sCmd2, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "WorkingDirectory = " + szUnzipPath, "UpdateItem.InstallDriver()");
                                oProcSI.WorkingDirectory = szUnzipPath;
                            }
                            else
                            {
                                string szPath = Path.Combine(szUnzipPath, sFileName2);
                                oProcSI.FileName = szPath.Replace("\\", "\\");
                                LogNRegistry.Log2File(string.Empty, "Command Path = " + szPath, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "Argument = " + sCmd2, "UpdateItem.InstallDriver()");
                                LogNRegistry.Log2File(string.Empty, "WorkingDirectory = " + szUnzipPath, "UpdateItem.InstallDriver()");
                                oProcSI.WorkingDirectory = szUnzipPath;

                                // A missing program is only logged. The start attempt still
                                // happens, and its exception leads to a return value of 1 below.
                                if (!File.Exists(szPath))
                                {
                                    LogNRegistry.Log2File(string.Empty, "!!!! Command path doesn't exist !!!!", "UpdateItem.InstallDriver()");
                                }
                            }

                            oProcSI.Arguments = sCmd2;

                            try
                            {
                                Process oProcess1 = Process.Start(oProcSI);
                                oProcess1.WaitForExit();
                                iExitCode = oProcess1.ExitCode;
                                LogNRegistry.Log2File(string.Empty, string.Format("return code = {0}", iExitCode.ToString()), "InstallDriver()");

                                oProcSI.WorkingDirectory = @"C:\";
                                oProcess1.Close();
                                // The first non-zero exit code stops the remaining commands. For
                                // "pnputil … § setup.exe", if pnputil returns 3, setup.exe never
                                // runs and the method returns 3.
                                if (iExitCode != 0)
                                    break;
                            }
                            catch (Exception oExp)
                            {
                                LogNRegistry.Log2File(string.Empty, oExp, "UpdateItem.InstallDriver()");
                                _Success = false;
                                // A start failure logs the exception and returns 1 at once,
                                // skipping the remaining commands.
                                return 1;
                            }
                        }
                    }
                }
                try
                {
                    if (iExitCode == 0)
                    {
                        _Success = true;
                    }
                    else
                    {
                        _Success = false;
                    }
                }
                catch (Exception oExp)
                {
                    LogNRegistry.Log2File(string.Empty, oExp, "InstallDriver");
                    _Success = false;
                }
            }
            // On success 0 is returned; otherwise the last exit code is returned. A file that is
            // neither .exe nor .zip returns 1, because _Success was reset at the start.
            if (_Success == false)
            {
                return iExitCode;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 导入文档的操作
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="sExcuteCmd"></param>
        public int InstallDoc(ref string sFileName, ref string sExcuteCmd, ref Config oConfig)
        {
            int iExitCode = 1;

            // This uses the shared TEMPDIR extraction folder, the same one InstallItem and
            // InstallBIOS use.
            string szUnzipPath = Path.Combine(oConfig.sDownloadTmpPath, oConfig.TEMPDIR);
            string szFile = Path.Combine(oConfig.sDownloadTmpPath, sFileName);

            FileInfo oFileInfo = new FileInfo(szFile);
            string szFileExtName = oFileInfo.Extension.ToUpper(Common.stCultureInfo_enUS);
            string szFileExtName2 = oFileInfo.Extension.ToLower(Common.stCultureInfo_enUS);

            if (szFileExtName == ".ZIP" || szFileExtName2 == ".zip")
            {
                if (!Directory.Exists(szUnzipPath))
                {
                    Directory.CreateDirectory(szUnzipPath);
                }
                // Extraction and the copy below are outside any try, so their exceptions propagate
                // to the caller rather than returning 1.
                UnZipper.UnZipTo(szFile, szUnzipPath);
                //判断安装类型
                DirectoryInfo oDir = new DirectoryInfo(szUnzipPath);
                // Unlike InstallBIOS, this copies the full tree, subfolders included, into the
                // Personal folder, overwriting existing files.
                Filesystem.copyDirectory(szUnzipPath, System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));

                // Once the copy returns, the result is fixed at success.
                iExitCode = 0;
                try
                {
                    if (iExitCode == 0)
                    {
                        _Success = true;
                    }
                    else
                    {
                        _Success = false;
                    }
                    try
                    {
                        // A failed cleanup is ignored, so leftover files never turn a completed
                        // copy into a failure.
                        Directory.Delete(szUnzipPath, true);
                    }
                    catch 
                    { 
                    }
                    
                }
                catch (Exception oExp)
                {
                    _Success = false;
                    LogNRegistry.Log2File(string.Empty, oExp, "UpdateItems.InstallDoc()");
                }
            }
            else
            {
                try
                {
                    // A file that is not a .zip is copied as is into Personal under its own name.
                    // A copy error is logged, and the method then returns 1 through the check
                    // below.
                    oFileInfo.CopyTo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + sFileName, true);
                    oFileInfo = null;
                    _Success = true;
                    return 0;
                }
                catch (Exception oExp)
                {
                    _Success = false;
                    LogNRegistry.Log2File(string.Empty, oExp, "UpdateItems.InstallDoc()");
                }
            }
            // Returns 0 when _Success is set and 1 otherwise.
            if (_Success == false)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 安装BIOS文件
        /// </summary>
        /// <param name="sFileName"></param>
        public int InstallBIOS(ref string sFileName, ref Config oConfig)
        {
            int iExitCode = 1;

            // This uses the same TEMPDIR extraction folder as InstallItem and InstallDoc.
            string szUnzipPath = Path.Combine(oConfig.sDownloadTmpPath, oConfig.TEMPDIR);
            string szFile = Path.Combine(oConfig.sDownloadTmpPath, sFileName);
            FileInfo oFileInfo = new FileInfo(szFile);

            string szFileExtName = oFileInfo.Extension.ToUpper(Common.stCultureInfo_enUS);
            string szFileExtName2 = oFileInfo.Extension.ToLower(Common.stCultureInfo_enUS);
            if (szFileExtName == ".ZIP" || szFileExtName2 == ".zip")
            {
                if (!Directory.Exists(szUnzipPath))
                {
                    Directory.CreateDirectory(szUnzipPath);
                }
                try
                {
                    // An extraction failure returns 1 with _Success false. The created folder is
                    // left in place.
                    UnZipper.UnZipTo(szFile, szUnzipPath);
                }
                catch
                {
                    _Success = false;
                    return 1;
                }

                //判断安装类型
                DirectoryInfo oDir = new DirectoryInfo(szUnzipPath);
                // Only the top-level files of the archive reach Personal; nested folders are not
                // copied.
                FileInfo[] oFiles = oDir.GetFiles();
                foreach (FileInfo file in oFiles)
                {
                    file.CopyTo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + file.Name, true);
                }
                oFiles = null;
                oDir = null;
                iExitCode = 0;
                try
                {

                    if (iExitCode == 0)
                    {
                        _Success = true;
                    }
                    else
                    {
                        _Success = false;
                    }
                    // Deletion sits inside the try, so a cleanup failure sets _Success to false
                    // and the method returns 1 even though the files were already copied.
                    Directory.Delete(szUnzipPath, true);
                }
                catch (Exception oExp)
                {
                    _Success = false;
                    LogNRegistry.Log2File(string.Empty, oExp, "UpdateItems.InstallDoc()");
                }
            }
            else
            {
                try
                {
                    // A file that is not a .zip is copied into Personal under sFileName. A copy
                    // error is logged and ends with a return value of 1.
                    oFileInfo.CopyTo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\" + sFileName, true);
                    oFileInfo = null;
                    _Success = true;
                    return 0;
                }
                catch (Exception oExp)
                {
                    _Success = false;
                    LogNRegistry.Log2File(string.Empty, oExp, "UpdateItems.InstallDoc()");
                }
            }
            // Returns 0 when _Success is set and 1 otherwise, matching InstallDoc.
            if (_Success == false)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
