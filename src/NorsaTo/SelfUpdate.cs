/*
 * Unpacks a downloaded update archive into an "ExcuteNow" folder under the download temp path,
 * starts its setup.exe with elevation, and closes this WinForms application only once that launch
 * succeeds.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml.Serialization;
using SolneRen;

namespace NorsaTo
{
    class SelfUpdate
    {
        public static void RestartElevated(ref Config oConfig,ref string[] saTmp)
        {
            string sTmpPath = "ExcuteNow";
            string sTmpDir = Path.Combine(oConfig.sDownloadTmpPath, sTmpPath); 
            //解壓縮
            string _sFilePath = string.Empty;
            string _sExportPath = string.Empty;
            string _sMsg = string.Empty;
            bool _bErr = false;

            // saTmp must hold at least three entries; the third is the archive name, resolved
            // against the download temp path.
            _sFilePath = Path.Combine(oConfig.sDownloadTmpPath, saTmp[2]);

            if (new FileInfo(_sFilePath).Exists == false)
            {
                _sMsg = string.Format("{0}檔案位子錯誤", _sFilePath);
                 _bErr = true;
            }

            // A missing archive throws before any folder is created or file extracted.
            if (_bErr == false)
            {

                if (!Directory.Exists(sTmpDir))
                {
                    Directory.CreateDirectory(sTmpDir);
                }
                #region 解壓縮檔案_
                // Files go into the shared "ExcuteNow" folder, which is created if absent and
                // reused if present.
                UnZipper.UnZipTo(_sFilePath, sTmpDir);
                #endregion

            }
            else
            {
                throw new Exception(_sMsg);
            }

            
            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo();
                // The "runas" verb only takes effect through the shell, so UseShellExecute must
                // stay true.
                processInfo.UseShellExecute = true;
                processInfo.WorkingDirectory = sTmpDir;
                processInfo.FileName = Path.Combine(sTmpDir, "setup.exe");
                processInfo.Verb = "runas";
                processInfo.Arguments = "-s";
                Process.Start(processInfo);
            }
            catch
            {
                //不處理 如果不要執行Elevated 預裝置 立及會出執行
                return;
            }

            // Reached only after setup.exe started; a failed launch, such as a declined elevation
            // prompt, returns above and leaves this application running.
            System.Windows.Forms.Application.Exit();

            

            
        }

    }

    
}
