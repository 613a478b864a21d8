/*
 * Drives a form through a status-numbered flow: checking for driver and BIOS updates, downloading
 * them, and handing one off for install. Each row is one pipe-delimited line. Those lines are kept
 * in the shared alStatus list and in status files under oConfig.sStatusDir, named STATUS_STR plus
 * a status code. Status7 starts a background check that fills alStatus. Its completion handler
 * saves the results and moves the status on. Status8 reads the previous status file into the
 * download list and starts one BITS download per DownloadItem call, using BITS_Rec.txt to resume a
 * job after a restart. The row handlers keep the checkbox, download-only colour and hidden lists
 * in step with alStatus and the config.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using AppModule;
using AppModule.InterProcessComm;
using AppModule.NamedPipes;
using System.Management;
using System.Security.Cryptography;
using GlacialComponents.Controls;
using SharpBits.Base;
using System.Runtime.InteropServices;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater : Form
    {
        #region " Init & Exception "

        /// <summary>
        /// Starts the update check: restores the close item, pings the pipe service, clears the old
        /// result file for the current status, and runs bw_DoWork on a BackgroundWorker whose
        /// completion handler decides the next status.
        /// </summary>
        private void Status7()
        {
            #region " X2.1 "

            // Turns the window's close command back on, so the user can close the form while the
            // check runs.
            EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_ENABLED);   

            #endregion " 2.1 "

            #region " Pipe SendMessage "
            
            // Declared outside the try so the catch can reach it; a failure here is only logged,
            // and the update check still starts.
            IInterProcessConnection connection = null;
            try
            {
                // "." targets a pipe server on the local machine; the request is written and one
                // reply read before closing.
                connection = new ClientPipeConnection("ALUServicePipe", ".");

                connection.Connect();

                string question = "ALU_NP_REQ_1";

                connection.Write(question);
                
                string answer = connection.Read();

                connection.Close();
            }
            catch (Exception eX)
            {
                LogNRegistry.Log2File(this.GetType().Name, "Failed to connect to NPServer", "Status9()");
                connection.Dispose();
            }
            #endregion " Pipe SendMessage "
            
            sNotifyText = _lab_S1_Title;

            // Tab 1 holds the checking page; the result list is reset so the worker fills a fresh
            // one.
            tabCoALU.SelectedIndex = 1;

            alStatus = new ArrayList();

            // The result file for the current status is removed first, so a file left by an
            // earlier run is not mistaken for this run's result; bw_RunWorkerCompleted writes it
            // again in the "7" case.
            string sStatusFile_1 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
            if (File.Exists(Path.Combine(oConfig.sStatusDir, sStatusFile_1)))
            {
                File.Delete(Path.Combine(oConfig.sStatusDir, sStatusFile_1));
            }

            // A new worker is made on each call, with cancellation allowed so btn_S1_Stop_Click
            // can call CancelAsync on it.
            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Loads the rows saved under the previous status into the download list and starts the
        /// first BITS download. timer1 is then started.
        /// </summary>
        private void Status8()
        {
            // Lets pending window messages run before switching to the download tab.
            Application.DoEvents();   

            tabCoALU.SelectedIndex = 3;

            glList_S2_Download.Items.Clear();

            string s = string.Empty;
            alStatus = new ArrayList();

            string sStatusFile_1 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
            string sStatusFile_0 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._PreStatus);
            
            // With no file, or an empty file, for the previous status there is nothing to
            // download, so the form falls back to tab 0.
            if(!File.Exists(Path.Combine(oConfig.sStatusDir, sStatusFile_0)))
            {
                tabCoALU.SelectedIndex = 0;
            }
            else
            {
                string[] array;
                array = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sStatusFile_0), Encoding.UTF8);

                if (array.Length == 0)
                {
                    tabCoALU.SelectedIndex = 0;
                }
                else
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        s = array[i];

                        // Fields follow the layouts in the comments below. Field 8 must be "A" for
                        // the row to be downloaded, and field 11 must exist, so a line with fewer
                        // than 12 fields throws.
                        string[] arrInfo = s.Split('|');

                        //ALU2 [original|display|driver guid|size|reboot|critical|title|description|A]
                        //BIOS [类型|S3显示名称|Guid|安装包大小|是否重启（[Y]是，[N]否或为空）|关键升级（[Y]重要升级，[N]一般）|Title|Description|升级(A)/禁用(D)|SkipSignature 是否跳过签名校验（[Y]跳过验证，其他都不跳过）
                        //BIOS [S F T|F2004BIOS flash|F0008|BIOS|N|Y|Recovery bios||A||||13,21,10M|2]

                        if (arrInfo[8] != "A")
                        {
                            continue;
                        }

                        alStatus.Add(arrInfo);

                        glList_S2_Download.Items.Add(s);

                        // Field 4 "Y" means a reboot is needed; the image index is shifted by
                        // m_nDpiShift to pick the icon set for the current DPI.
                        if (arrInfo[4] == "Y")
                        {
                            glList_S2_Download.Items[0].SubItems[0].ImageIndex = m_nDpiShift;
                        }

                        glList_S2_Download.Items[0].SubItems[1].Text = "[" + arrInfo[0] + "]" + arrInfo[6];
                        glList_S2_Download.Items[0].SubItems[2].Text = arrInfo[1];
                        glList_S2_Download.Items[0].SubItems[3].Text = Common.DisplayBytes(arrInfo[3]);
                        // Field 3 is the package size in bytes; it feeds the total-size label
                        // built below.
                        dTotalSize = System.Convert.ToDouble(arrInfo[3]);

                        // A non-empty field 11 puts an image in the status column, and
                        // DownloadItem skips any row whose status image index is zero or more.
                        if (arrInfo[11] != string.Empty)
                        {
                            glList_S2_Download.Items[0].SubItems[4].ImageIndex = 2 + m_nDpiShift;
                        }

                        glList_S2_Download.Items[0].SubItems[5].Text = arrInfo[0];
                        glList_S2_Download.Items[0].SubItems[6].Text = arrInfo[2];
                    }
                }
            }

            // The count shown is fixed at one, so "(N)" in the label text becomes "1";
            // sDownloadCount is kept as a prefix ending in a comma.
            iTotalCount = 1;
            s_lab_S3_TotalByte = Common.ConvertBytes(dTotalSize) + " ";

            string sDownload = _lab_Download.Replace("(N)", "1");
            lab_S2_Status.Text = sDownload;
            this.sDownloadCount = sDownload + " ( " + s_lab_S3_TotalByte + " " + _lab_Total + ", ";
            
            // Queues the first pending row as a BITS job, or picks up the job recorded in
            // BITS_Rec.txt.
            DownloadItem();

            timer1.Start();
        }
        
        /// <summary>
        /// Shows the single saved entry on the install page, resets the status to "0" and passes
        /// the entry to SelfUpdate.RestartElevated.
        /// </summary>
        private void Status9()
        {
            tabCoALU.SelectedIndex = 5;

            glList_S3_Install.Items.Clear();

            string s = string.Empty;
            string[] arrInfo = null;
            string sStatusFile_0 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._PreStatus);

            if (!File.Exists(Path.Combine(oConfig.sStatusDir, sStatusFile_0)))
            {
                tabCoALU.SelectedIndex = 0;
            }
            else
            {
                string[] array;
                array = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, sStatusFile_0), Encoding.UTF8);

                // Exactly one line is expected. For any other count, and when the file is missing,
                // arrInfo stays null and is still passed to RestartElevated below.
                if (array.Length != 1)
                {
                    MessageBox.Show("Error");
                }
                else
                {
                    s = array[0];

                    arrInfo = s.Split('|');

                    glList_S3_Install.Items.Add(s);

                    if (arrInfo[4] == "Y")
                    {
                        glList_S3_Install.Items[0].SubItems[0].ImageIndex = m_nDpiShift;
                    }

                    glList_S3_Install.Items[0].SubItems[1].Text = arrInfo[6];
                    glList_S3_Install.Items[0].SubItems[2].Text = arrInfo[1];
                    glList_S3_Install.Items[0].SubItems[3].Text = Common.DisplayBytes(arrInfo[3]);
                    // The status column always shows image 3 (DPI-shifted) for the entry about to
                    // be installed.
                    glList_S3_Install.Items[0].SubItems[4].ImageIndex = 3 + m_nDpiShift;
                    glList_S3_Install.Items[0].SubItems[5].Text = arrInfo[0];
                }
            }

            lab_3_Title.Text = _lab_IN_Title;

            string sInstall = _lab_Install.Replace("(N)", "1");
            this.sInstall = sInstall;

            // Lets the install page paint, then sets the status to "0" before the elevated restart
            // takes over.
            Application.DoEvents();
            oConfig.SetStatus("0");

            SelfUpdate.RestartElevated(ref oConfig, ref arrInfo);
        }

        // This event handler deals with the results of the
        // background operation.
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // First, handle the case where an exception was thrown.
            iSelFunc = 1;
            // The completion handler runs on the UI thread; this refreshes the left-side picture
            // for function 1 before the outcome branches below.
            ShowLeftPic();

            if (e.Error != null)
            {
            }
            else if (e.Cancelled)
            {
                // Next, handle the case where the user canceled 
                // the operation.
                // Note that due to a race condition in 
                // the DoWork event handler, the Cancelled
                // flag may not have been set, even though
                // CancelAsync was called.

                oConfig.SetStatus("1");

                // The result file for status "1" is deleted so the cancelled run leaves no stale
                // list for that status.
                string sStatusFile_Cancel = string.Format("{0}{1}.txt", oConfig.STATUS_STR, "1");
                if (File.Exists(Path.Combine(oConfig.sStatusDir, sStatusFile_Cancel)))
                {
                    File.Delete(Path.Combine(oConfig.sStatusDir, sStatusFile_Cancel));
                }

                ActionFlow();

                // ActionFlow runs before the list is cleared, so it still sees the rows gathered
                // before the cancel.
                alStatus.Clear();
            }
            else
            {
                // Finally, handle the case where the operation succeeded.
                if (oConfig.bSelfUpdate)
                {
                    // A self-update found by the check takes precedence over the normal result
                    // handling and moves straight to status "8".
                    oConfig.SetStatus("8");
                    ActionFlow();
                }
                else if (oConfig._CurrentStatus == "0")
                {
                    // The check may queue entries in oConfig.alAddHistory; they are shown now, and
                    // _bHasUpdate tells btn_S2_ChkUpdate_Click to save history.
                    if (oConfig.alAddHistory.Count > 0)
                    {
                        AddToHistory();
                        _bHasUpdate = true;
                    }

                    // Without network the status still moves to "1", but ActionFlow runs and the
                    // handler returns, skipping the no-data log.
                    if (!oSI._bNetwork)
                    {
                        LogNRegistry.Log2File(this.GetType().Name, this._msg_S1_UnableNetwork, "bw_RunWorkerCompleted()");

                        oConfig.SetStatus("1");

                        ActionFlow();
                        return;
                    }

                    if (!oSI._Success)
                    {
                        LogNRegistry.Log2File(this.GetType().Name, this._msg_S1_NoData, "bw_RunWorkerCompleted()");
                    }

                    oConfig.SetStatus("1");

                    ActionFlow();
                }
                else if (oConfig._CurrentStatus == "7")
                {
                    // In status "7", either no network or an empty result closes the form and its
                    // tray icon after the status is reset to "0".
                    if (!oSI._bNetwork) //失去網路連線
                    {
                        oConfig.SetStatus("0");

                        timer_TrayIcon.Stop();
                        m_notifyicon.Visible = false;
                        this.Close();
                        return;
                    }

                    if (alStatus.Count == 0)
                    {
                        oConfig.SetStatus("0");

                        timer_TrayIcon.Stop();
                        m_notifyicon.Visible = false;
                        this.Close();
                        return;
                    }

                    // The file name is taken from the current status before SetStatus is called,
                    // so the results are saved under "7"; the status then moves to "1".
                    string sStatusFile_1 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);

                    LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sStatusFile_1), ref alStatus);

                    oConfig.SetStatus("1");
                    ActionFlow();
                }
            }
        }

        // This event handler is where the actual,
        // potentially time-consuming work is done.
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. CheckforUpdate fills alStatus by reference, and the
            // ServerInfo object stays in oSI for the completion handler to read its flags.
            oSI = new ServerInfo();
            oSI.CheckforUpdate(ref oConfig, ref alStatus);
            // The Cancelled outcome comes from _bChkStatus after CheckforUpdate returns, not from
            // polling CancellationPending; the partial list is cleared.
            if (!oSI._bChkStatus)
            {
                e.Cancel = true;
                alStatus.Clear();
            }
        }

        /// <summary>
        /// Clearing _bChkStatus makes bw_DoWork report a cancel once CheckforUpdate returns.
        /// Clearing _bNetwork sends any completion that is not treated as cancelled into the
        /// no-network branch.
        /// </summary>
        private void btn_S1_Stop_Click(object sender, EventArgs e)
        {
            oSI._bChkStatus = false;
            oSI._bNetwork = false;
            bw.CancelAsync();
        }

        #endregion " Event Handlers "

        #region " Functions "

        /// <summary>
        /// Appends one history row per entry in oConfig.alAddHistory, writing subitems at the new
        /// row's index, then empties the list so the entries are not added twice.
        /// </summary>
        private void AddToHistory()
        {
            // The next row lands at the current count, so iIndex starts there and rises by one per
            // entry. With 5 existing rows, the first new entry is written at index 5.
            int iIndex = glList_History.Items.Count;
            string sNew = string.Empty;

            foreach (string[] k in oConfig.alAddHistory)
            {
                sNew = string.Join("|", k);
                glList_History.Items.Add(sNew);

                if (k[4] == "Y")
                {
                    glList_History.Items[iIndex].SubItems[0].ImageIndex = m_nDpiShift;
                }

                glList_History.Items[iIndex].SubItems[1].Text = k[6];
                glList_History.Items[iIndex].SubItems[2].Text = k[1];
                // The history date is the moment the row is added, not a date carried in the
                // entry.
                glList_History.Items[iIndex].SubItems[3].Text = DateTime.Now.ToString("MM/dd/yyyy");
                glList_History.Items[iIndex].SubItems[4].Text = k[9];

                // When field 11 is empty, a user-update note is appended after a line break to the
                // text from field 9.
                if (k[11] == string.Empty)
                {
                    glList_History.Items[iIndex].SubItems[4].Text += "\r\n" + _str_Userupdate;
                }
                iIndex++;
            }
            oConfig.alAddHistory.Clear();
        }

        /// <summary>
        /// Any row checkbox click recomputes the header checkbox and the install button; errors go
        /// to the event log instead of the UI.
        /// </summary>
        private void _CheckBox_Click(object sender, System.EventArgs e)
        {
            #region " X2.0 "
            try
            {
                CheckBox ck = (CheckBox)sender;
                _ChgCbAllCheckState();
            }
            catch (Exception w)
            {
                string sErr = String.Format("Exception =[{0}][{1}]  [{2}]", w.Message, w.Source, w.StackTrace);
                LogNRegistry.LogEvent(sErr, EventLogEntryType.Error, "_CheckBox_Click");
            }
            #endregion " X2.0 "
        }

        /// <summary>
        /// Derives the header checkbox state and the install button from the row checkboxes in
        /// glList_S1_Diff.
        /// </summary>
        private void _ChgCbAllCheckState()
        {
            try
            {
                #region " X2.0 "
                if (glList_S1_Diff.Items.Count == 0)
                {
                    aluChk_S1_All.CheckState = CheckState.Unchecked;
                    btn_S1_Install.Enabled = false;
                }
                else
                {
                    // Despite their names, these mean "any row checked" and "any row unchecked".
                    // Both true gives Indeterminate, only the first gives Checked, and neither
                    // means no row is checked.
                    bool bAllSel = false;
                    bool bAllUnSel = false;
                    for (int i = 0; i < glList_S1_Diff.Items.Count; i++)
                    {
                        bAllSel = bAllSel || ((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked;
                        bAllUnSel = bAllUnSel || !((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked;
                        // Blue marks a download-only row, which only makes sense while the row is
                        // checked, so an unchecked blue row goes back to black.
                        if (glList_S1_Diff.Items[i].ForeColor == Color.Blue && !((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked)
                        {
                            glList_S1_Diff.Items[i].ForeColor = Color.Black;
                            glList_S1_Diff.Invalidate(true);
                        }
                    }
                    if (bAllSel && bAllUnSel != false)
                    {
                        aluChk_S1_All.CheckState = CheckState.Indeterminate;
                        btn_S1_Install.Enabled = true;
                    }
                    else if (bAllSel)
                    {
                        aluChk_S1_All.CheckState = CheckState.Checked;
                        btn_S1_Install.Enabled = true;
                    }
                    else
                    {
                        aluChk_S1_All.CheckState = CheckState.Unchecked;
                        btn_S1_Install.Enabled = false;
                    }
                }
                #endregion " X2.0 "
            }
            catch (Exception w)
            {
                string sErr = String.Format("Exception =[{0}][{1}]  [{2}]", w.Message, w.Source, w.StackTrace);
                LogNRegistry.LogEvent(sErr, EventLogEntryType.Error, "_ChgCbAllCheckState");
            }
        }

        /// <summary>
        /// Applies the header checkbox to every enabled row checkbox, then recomputes the tri-state
        /// header. Disabled rows (hidden ones) keep their state but still count.
        /// </summary>
        private void aluChk_S2_All_Click(object sender, System.EventArgs e)
        {
            #region " X2.0 "
            try
            {
                bool bSel = false;
                bool bUnSel = false;
                for (int i = 0; i < glList_S1_Diff.Items.Count; i++)
                {
                    if (((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Enabled)
                    {
                        if (aluChk_S1_All.Checked)
                        {
                            ((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked = true;
                            bSel = true;
                        }
                        else
                        {
                            ((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked = false;
                            // Unchecking also drops the download-only blue mark, matching
                            // _ChgCbAllCheckState.
                            glList_S1_Diff.Items[i].ForeColor = Color.Black;
                            glList_S1_Diff.Invalidate();
                            bUnSel = true;
                        }
                    }
                    else
                    {
                        if (((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked)
                        {
                            bSel = true;
                        }
                        else
                        {
                            bUnSel = true;
                        }
                    }
                }
                // Only checked rows give Checked, only unchecked rows give Unchecked and disable
                // install, and a mix gives Indeterminate.
                if (bSel && !bUnSel)
                {
                    aluChk_S1_All.CheckState = CheckState.Checked;
                    btn_S1_Install.Enabled = true;
                }
                else if (!bSel && bUnSel != false)
                {
                    aluChk_S1_All.CheckState = CheckState.Unchecked;
                    btn_S1_Install.Enabled = false;
                }
                else
                {
                    aluChk_S1_All.CheckState = CheckState.Indeterminate;
                    btn_S1_Install.Enabled = true;
                }
                #endregion " X2.0 "
            }
            catch (Exception w)
            {
                string sErr = String.Format("Exception =[{0}][{1}]  [{2}]", w.Message, w.Source, w.StackTrace);
                LogNRegistry.LogEvent(sErr, EventLogEntryType.Error, "alU_CheckBox1_Click");
            }
        }

        /// <summary>
        /// Collects the checked rows into alStatus and checks disk space. It then saves the rows as
        /// the result file for the current status, sets status "2", and either restarts elevated or
        /// continues with ActionFlow.
        /// </summary>
        private void btn_S2_Download_Click(object sender, EventArgs e)
        {
            #region " x "

            btn_S1_Install.Enabled = false;

            alStatus = new ArrayList();

            long AllFileSize = 0;

            for (int i = 0; i < glList_S1_Diff.Items.Count; i++)
            {
                 // Download-only (blue) rows get field 14 set to "D" in the item text before the
                 // checked rows are read, so the saved line carries the mark.
                 if (glList_S1_Diff.Items[i].ForeColor == Color.Blue)
                 {
                     string[] arrInfo_D = glList_S1_Diff.Items[i].Text.Split('|');
                     arrInfo_D[14] = "D";
                     glList_S1_Diff.Items[i].Text = string.Join("|", arrInfo_D);
                 }

                if (((CheckBox)glList_S1_Diff.Items[i].SubItems[1].Control).Checked)
                {

                    string[] arrInfo = glList_S1_Diff.Items[i].Text.Split('|');

                    // Field 11 holds a local file path; if that file no longer exists, fields 11
                    // and 12 are blanked so the entry is downloaded again.
                    if (arrInfo[11] != "" && !File.Exists(arrInfo[11]))
                    {
                        arrInfo[11] = "";
                        arrInfo[12] = "";
                    } 
                    
                    AllFileSize += Convert.ToInt64(arrInfo[3]);

                    alStatus.Add(string.Join("|", arrInfo));
                }
            }
            oConfig.GetFreeDiskSpace();

            //<稍後：如有驅動程式需要下載，若磁碟空間不足則提示使用者增加解決狀況。
            if (Convert.ToInt64(oConfig.szDiskFreeSpace) < 100 * 1024 * 1024 || Convert.ToInt64(oConfig.szDiskFreeSpace) < AllFileSize * 3)
            {
                MessageBox.Show(this, this._msg_NEDS, this._frm_AppName);
                alStatus.Clear();
                btn_S1_Install.Enabled = true;
                return;
            }

            string sStatusFile_1 = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);

            //把要下載的誰訊別在下一個
            LogNRegistry.SaveDataFile_S(Path.Combine(oConfig.sStatusDir, sStatusFile_1), ref alStatus);

            oConfig.SetStatus("2");

            // A non-admin process relaunches elevated. If the relaunch throws, the status is set
            // back with SetStatus("1", "0") and the button re-enabled so the user can retry.
            if (!VistaSecurity.IsAdmin())
            {
                try
                {
                    string szExe = Path.Combine(oConfig.sInstalledDir, "ALU.exe");
                    VistaSecurity.RestartElevated(szExe);
                }
                catch (Exception w)
                {
                    oConfig.SetStatus("1", "0");
                    alStatus.Clear();
                    btn_S1_Install.Enabled = true;
                }
            }
            else
            {
                glList_S1_Diff.Items.Clear();
                alStatus.Clear();
                btn_S1_Install.Enabled = true; 
                ActionFlow();
            }
            #endregion " x "
        }

        /// <summary>
        /// Escape clears the detail pane for the list.
        /// </summary>
        private void glList_S2_Diff_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.txt_S1_Detail.Text = string.Empty;
            }
        }
        /// <summary>
        /// 顯示詳細資料
        /// </summary>
        private void glList_S1_Diff_Click(object sender, EventArgs e)
        {
            // A left click shows the focused row's detail (subitem 7, with "^nl;" turned into line
            // breaks). When bRight was set by a previous other-button click, it also opens the
            // hide and download-only menu at the click point.
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                if (((GlacialList)sender).FocusedItem != null)
                {
                    String sDetail = ((GlacialList)sender).FocusedItem.SubItems[7].Text;
                    sDetail = sDetail.Replace("^nl;", "\r\n");
                    this.txt_S1_Detail.Text = sDetail;

                    iIndexSel = ((GlacialList)sender).HotItemIndex;
                    if (bRight)
                    {
                        string[] arrInfo = glList_S1_Diff.FocusedItem.Text.Split('|');
                        Point p = new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                        ContextMenu m = new ContextMenu();
                        MenuItem menuItem1 = new MenuItem(_msg_S2_AddHidden, new System.EventHandler(this.HideUpdate_Click));
                        // Field 15 "2" disables hiding. Download-only is offered only for a
                        // checked row whose field 15 is not "P", and its check mirrors the row's
                        // blue colour.
                        if (arrInfo[15] == "2")
                        {
                            menuItem1.Enabled = false;
                        }

                        m.MenuItems.Add(0, menuItem1);
                        if (((CheckBox)glList_S1_Diff.FocusedItem.SubItems[1].Control).Checked && (arrInfo[15] != "P"))
                        {
                            MenuItem menuItem2 = new MenuItem(_msg_DownloadOnly, new System.EventHandler(this.DownloadOnly_Click));
                            if (((GlacialList)sender).FocusedItem.ForeColor != Color.Blue)
                            {
                                menuItem2.Checked = false;
                            }
                            else
                            {
                                menuItem2.Checked = true;
                            }
                            m.MenuItems.Add(1, menuItem2);
                        }
                        else
                        {
                            MenuItem menuItem2 = new MenuItem(_msg_DownloadOnly, new System.EventHandler(this.DownloadOnly_Click));
                            menuItem2.Enabled = false;

                            m.MenuItems.Add(1, menuItem2);
                        }

                        // The flag is reset before showing the menu, so the next plain left click
                        // does not open it again.
                        bRight = false;
                        m.Show((GlacialList)sender, p);
                    }
                }
            }
            else
            {
                // Any other button sets bRight and synthesizes a left press and release at the
                // cursor. The list then focuses the row under it, and the resulting left click
                // comes back here to open the menu.
                bRight = true;
                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
                mouse_event(MOUSEEVENTF_LEFTUP | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Toggles the focused row between blue (download only) and black; btn_S2_Download_Click
        /// reads the colour.
        /// </summary>
        protected void DownloadOnly_Click(Object sender, EventArgs e)
        {
            if (((MenuItem)sender).Checked)
            {
                ((MenuItem)sender).Checked = false;
                glList_S1_Diff.FocusedItem.ForeColor = Color.Black;
            }
            else
            {
                glList_S1_Diff.FocusedItem.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// After confirmation, unchecks and disables the focused row, copies it into the hidden
        /// list and oConfig.g_lst_HiddenItems, and removes it from alStatus. It then rebuilds the
        /// main list.
        /// </summary>
        protected void HideUpdate_Click(Object sender, EventArgs e)
        {
            try
            {
                DialogResult dr = MessageBox.Show(this, _msg_S2_AddHidden, this._frm_AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.OK)
                {
                    ((CheckBox)glList_S1_Diff.FocusedItem.SubItems[1].Control).Checked = false;
                    glList_S1_Diff.FocusedItem.SubItems[1].Control.Enabled = false;
                    string sInfo = glList_S1_Diff.FocusedItem.Text;
                    int index = glList_Hidden.Items.Count;
                    glList_Hidden.Items.Add(sInfo);
                    string[] arrInfo3 = sInfo.Split('|');
                    oConfig.g_lst_HiddenItems.Add(arrInfo3);
                    // The reboot icon is copied only when the row shows it; the remaining columns
                    // map main subitems 2, 3, 4 and 6 to hidden subitems 1 to 4.
                    if (glList_S1_Diff.FocusedItem.SubItems[0].ImageIndex == m_nDpiShift)
                    {
                        glList_Hidden.Items[index].SubItems[0].ImageIndex = m_nDpiShift;
                    }
                    glList_Hidden.Items[index].SubItems[1].Text = glList_S1_Diff.FocusedItem.SubItems[2].Text;
                    glList_Hidden.Items[index].SubItems[2].Text = glList_S1_Diff.FocusedItem.SubItems[3].Text;
                    glList_Hidden.Items[index].SubItems[3].Text = glList_S1_Diff.FocusedItem.SubItems[4].Text;
                    glList_Hidden.Items[index].SubItems[4].Text = glList_S1_Diff.FocusedItem.SubItems[6].Text;
                    // The flag tells btn_S2_ChkUpdate_Click to save the hidden list.
                    _bAddHidden = true;

                    // iMainSelectIndex is the row last selected in
                    // glList_S2_Diff_SelectedIndexChanged, and rows are built from alStatus in
                    // order, so the same index removes the matching entry. The bounds check skips
                    // removal when it is out of range.
                    if (iMainSelectIndex >= 0 && iMainSelectIndex < alStatus.Count)
                    {
                        alStatus.RemoveAt(iMainSelectIndex);
                    }
                    RefreshMain();
                    UpdateHiddenPage();

                }
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File(this.GetType().Name, ex, "HideUpdate_Click");
            }
        }

        private void AddEntryToHidden()
        { 
 
        }

        /// <summary>
        /// Shows the selected row's detail and remembers its index for HideUpdate_Click. A negative
        /// index, meaning no row, is ignored.
        /// </summary>
        private void glList_S2_Diff_SelectedIndexChanged(Object source, ClickEventArgs e)
        {
            if (e.ItemIndex >= 0)
            {
                string sName = glList_S1_Diff.Items[e.ItemIndex].SubItems[2].Text;
                string sDriverVer = glList_S1_Diff.Items[e.ItemIndex].SubItems[3].Text;
                string sDetail = ((GlacialList)source).FocusedItem.SubItems[7].Text;
                sDetail = sDetail.Replace("^nl;", "\r\n");

                txt_S1_Detail.Text = sDetail;

                iMainSelectIndex = e.ItemIndex;
            }
        }

        private void glList_S1_Diff_HoverEvent(Object source, HoverEventArgs e)
        {
        }

        /// <summary>
        /// Saves the hidden list and history only if they changed, reloads history, and resets the
        /// status to "0". It then reloads the config for the brand and reruns ActionFlow to start a
        /// fresh check.
        /// </summary>
        private void btn_S2_ChkUpdate_Click(object sender, EventArgs e)
        {
            if (_bAddHidden)
            {
                SaveDriver_Hidden();
            }

            _bAddHidden = false;

            if (_bHasUpdate)
            {
                SaveDriver_History();
            }

            ReadDriver_History();
            _bHasUpdate = false;

            oConfig.SetStatus("0");
            BrandName oBrandName = GetBrandName();
            oConfig.LoadConfig(oBrandName);

            ActionFlow();
        }
        /// <summary>
        /// 顯示某一功能 主畫面列表
        /// </summary>
        private void RefreshMain()
        {
            #region " x "
            // Rebuilds glList_S1_Diff from alStatus in order, so row k matches entry k. It also
            // stores the count in config and registry and updates the notify text, header
            // checkbox, reboot notice and title.
            try
            {
                glList_S1_Diff.Items.Clear();
                this.txt_S1_Detail.Text = string.Empty;
                oConfig.Sum_S1_Sum = alStatus.Count;
                LogNRegistry.SetRegistry_MainCount(oConfig.Sum_S1_Sum.ToString());

                if (alStatus.Count > 0)
                {
                    aluChk_S1_All.Visible = true;

                    sNotifyText = this._bal_Newupdates;

                    bool bShowRestart = false;
                    string s = string.Empty;
                    int k = 0;
                    foreach (string[] key in alStatus)
                    {
                        s = string.Join("|", key);
                        glList_S1_Diff.Items.Add(s);

                        if (key[4] == "Y")
                        {
                            glList_S1_Diff.Items[k].SubItems[0].ImageIndex = m_nDpiShift;
                            bShowRestart = true;
                        }

                        CheckBox cb = new CheckBox();
                        cb.TabIndex = 0;
                        cb.Text = string.Empty;
                        cb.ThreeState = false;
                        // A row starts unchecked when field 0 is "B", field 14 is "N" or field 15
                        // is "0"; otherwise it starts checked.
                        if (key[0] == "B")
                        {
                            cb.Checked = false;
                        }
                        else if (key[14] == "N")
                        {
                            cb.Checked = false;
                        }
                        else if (key[15] == "0")
                        {
                            cb.Checked = false;
                        }
                        else
                        {
                            cb.Checked = true;
                        }
                        cb.Click += new System.EventHandler(this._CheckBox_Click);
                        glList_S1_Diff.Items[k].SubItems[1].Control = cb;
                        glList_S1_Diff.Items[k].SubItems[3].Text = key[6];
                        glList_S1_Diff.Items[k].SubItems[4].Text = key[1];
                        glList_S1_Diff.Items[k].SubItems[5].Text = Common.DisplayBytes(key[3]);
                        glList_S1_Diff.Items[k].SubItems[7].Text = key[9];
                        glList_S1_Diff.Items[k].SubItems[8].Text = key[0];//加隐藏栏位

                        // Field 15 picks the type icon: "P" gives image 10, "2" gives 9, "1" gives
                        // 8 (all DPI-shifted); any other value leaves no icon.
                        if (key[15] == "P")
                        {
                            glList_S1_Diff.Items[k].SubItems[2].ImageIndex = 10 + m_nDpiShift;
                        }
                        else if (key[15] == "2")
                        {
                            glList_S1_Diff.Items[k].SubItems[2].ImageIndex = 9 + m_nDpiShift;
                        }
                        else if (key[15] == "1")
                        {
                            glList_S1_Diff.Items[k].SubItems[2].ImageIndex = 8 + m_nDpiShift;
                        }

                        if (key[11] != string.Empty)
                        {
                            glList_S1_Diff.Items[k].SubItems[6].ImageIndex = 2 + m_nDpiShift;
                        }
                        k++;
                    }
                    // Runs once after all checkboxes exist, so the header state reflects every
                    // row.
                    _ChgCbAllCheckState();
                    if (bShowRestart)
                    {
                        pic_S1_reboot.Visible = true;
                        lab_S1_reboot.Visible = true;
                    }
                    else
                    {
                        pic_S1_reboot.Visible = false;
                        lab_S1_reboot.Visible = false;
                    }

                    // Focuses the first row and fakes a left click, so the detail pane shows it
                    // without user input.
                    glList_S1_Diff.FocusedItem = glList_S1_Diff.Items[0];
                    MouseEventArgs clickEventArg = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                    glList_S1_Diff_Click(glList_S1_Diff, clickEventArg);
                }
                else
                {
                    btn_S1_Install.Enabled = false;
                    aluChk_S1_All.Visible = false;
                    sNotifyText = this._bal_Noupdates;
                }

                // The title shows the function name, the system model and the number of rows
                // actually listed.
                lab_S1_Title.Text = string.Format("{0}:{1} ({2} {3})", _frm_Func1,
                                            oConfig.sSystemModel, glList_S1_Diff.Items.Count.ToString(), _lab_S2_Available);
            }
            catch (Exception e)
            {
                LogNRegistry.Log2File(this.GetType().Name, e, "RefreshMain()");
            }
            #endregion " x "
        }

        /// <summary>
        /// Starts at most one BITS download per call. It first tries the job named in BITS_Rec.txt;
        /// otherwise it creates a job for the next row from iCurrentIndex that has no status image.
        /// </summary>
        private void DownloadItem()
        {
            string[] arrInfo = null;
            while (true)
            {
                // A record file that is empty, or whose first line starts with a NUL character, is
                // deleted. The loop then finds no file and leaves with arrInfo null.
                if (File.Exists(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt")))
                {
                    LogNRegistry.Log2File(this.GetType().Name, "BITS_Rec.txt exist", "DownloadItem()");
                    arrInfo = File.ReadAllLines(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt"));
                    if (arrInfo.Length == 0)
                    {
                        File.Delete(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt"));
                        LogNRegistry.Log2File(this.GetType().Name, "BITS_Rec.txt delete : length 0", "DownloadItem()");
                    }
                    else if (arrInfo[0].StartsWith("\0", StringComparison.Ordinal))
                    {
                        File.Delete(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt"));
                        LogNRegistry.Log2File(this.GetType().Name, "BITS_Rec.txt delete : startwith 0", "DownloadItem()");
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    arrInfo = null;
                    break;
                }
            }

            if (arrInfo != null)
            {
                LogNRegistry.Log2File(this.GetType().Name, arrInfo[0], "DownloadItem()");
                // The record line is "job name|row index". For a line holding a job name and "3",
                // the job with that display name is adopted and iCurrentIndex becomes 3.
                string[] arrInfo2 = arrInfo[0].Split('|');
                string sFirst = arrInfo2[0];
                string sFour = arrInfo2[1];

                newJob = null;
                // Only jobs of the current user are listed. If no job matches the recorded name,
                // the code falls through and creates a new job from iCurrentIndex.
                manager.EnumJobs(JobOwner.CurrentUser);

                foreach (BitsJob p in manager.Jobs.Values)
                {
                    if (p.DisplayName == sFirst)
                    {
                        newJob = p;
                        iCurrentIndex = Convert.ToInt32(sFour);
                        return;
                    }
                }
            }

            for (int i = iCurrentIndex; i < glList_S2_Download.Items.Count; i++)
            {
                // Rows that already have a status image (queued here, or marked in Status8 from
                // field 11) are skipped.
                if (glList_S2_Download.Items[i].SubItems[4].ImageIndex >= 0)
                {
                    continue;
                }
                // A fresh GUID gives each job a unique display name, which the BITS_Rec.txt lookup
                // above matches on.
                sJobName = "ALRIRIO [" + Guid.NewGuid().ToString() + "]";
                newJob = manager.CreateJob(sJobName, JobType.Download);
                // Jobs started from status "7" get High priority; all others run as foreground
                // jobs.
                if (oConfig._PreStatus == "7")
                {
                    newJob.Priority = JobPriority.High;
                }
                else
                {
                    newJob.Priority = JobPriority.ForeGround;
                }

                // Subitem 6 holds the server-side relative file name and subitem 2 the version;
                // the local file keeps the same relative path under the download temp folder,
                // whose directory is created if missing.
                string szServerName = glList_S2_Download.Items[i].SubItems[6].Text;
                string szServerVer = glList_S2_Download.Items[i].SubItems[2].Text;
                string localFileName = Path.Combine(oConfig.sDownloadTmpPath, szServerName);
                FileInfo checkDir = new FileInfo(localFileName);
                if (!checkDir.Directory.Exists)
                {
                    Directory.CreateDirectory(checkDir.Directory.FullName);
                }
                checkDir = null;

                oConfig.regainAlririoMsg();
                // regainAlririoMsg is called first so szAlririoMsg is current; the URL is the
                // server path, that message, the serial number and "&VER=" with the version.
                string localURL = Path.Combine(oConfig.sAlririoDownloadServer, szServerName) + oConfig.szAlririoMsg + oConfig.sSerialNo + "&VER=" + szServerVer;
                newJob.AddFile(localURL, localFileName);
                LogNRegistry.Log2File(this.GetType().Name, localURL + " --> " + localFileName, "DownloadItem()");
                // Marking the row makes later calls skip it. The job name and row index are saved
                // to BITS_Rec.txt before Resume, so a restart can pick the job up again.
                glList_S2_Download.Items[i].SubItems[4].ImageIndex = 1 + m_nDpiShift;

                iCurrentIndex = i;

                //BITS_Rec
                string sBits = this.sJobName + "|" + iCurrentIndex.ToString();

                LogNRegistry.SaveDownloadRecord(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt"), ref sBits);

                newJob.Resume();

                return;
            }
        }

        #endregion " Functions "
    }
}
