/*
 * Runs the download, install, history, hidden-list and tray pages of an update wizard, using an
 * ArrayList of string arrays (alStatus) that all pages read and change. A polling timer follows
 * one transfer job at a time and shows overall progress. When a job ends, the timer records its
 * result, saves alStatus to a status file and starts the next item. After the last item it sets a
 * new status code and calls ActionFlow. A background worker then installs each entry in turn,
 * saves the list again and moves the flow on the same way. History records and hidden items are
 * kept as XML files, rewritten on close and read back into the shared lists. Minimizing or moving
 * the window sends it to the tray, where a second timer animates the icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Management;
using System.Drawing.Imaging;
using System.Threading;
using GlacialComponents.Controls;
using SharpBits.Base;
using NorsaTo.Properties;
using SolneRen;

namespace NorsaTo
{
    public partial class frmUpdater : Form
    {
        #region Escape Sequence Tag

        /// <summary>
        /// Polls the current job once per tick. The timer is stopped on entry and restarted only on
        /// the paths that keep polling, so a slow tick cannot overlap the next one. The
        /// Transferring path restarts it only while the progress bar has a nonzero Maximum.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                timer1.Stop();
                if (newJob != null)
                {
                    if (newJob.State == JobState.Transferring)
                    {
                        if (prog_S2_Current.Maximum != 0)
                        {
                            // Overall progress is bytes already finished (uCurrent) plus this
                            // job's bytes, over dTotalSize. Example: 3,000,000 finished plus
                            // 500,000 now, of 7,000,000 in total, gives 0.5, which P0 shows as
                            // fifty percent and the bar takes as value 50.
                            ulong tmp = newJob.Progress.BytesTransferred + uCurrent;
                            iData = Convert.ToDouble(tmp) / Convert.ToDouble (dTotalSize) ;      
                            lab_S2_Status.Text = string.Format ("{0} {1} {2})", sDownloadCount, LRO + iData.ToString("P0"), LRO  + _lab_Complete);
                            // A fraction above 1 is clamped to Maximum, because a Value past the
                            // bar's range throws.
                            prog_S2_Current.Value = (iData > 1) ? prog_S2_Current.Maximum : Convert.ToInt32(iData * 100);
                            sNotifyText = lab_S2_Status.Text;
                            timer1.Start();
                        }
                    }
                    else if (newJob.State == JobState.Transferred || newJob.State == JobState.Error)
                    {
                        // A failed job counts as done like a transferred one, and its full
                        // BytesTotal is added so the next job's progress starts from the right
                        // base.
                        iCurrentCount += 1;
                        uCurrent += newJob.Progress.BytesTotal;
                        if (newJob.State == JobState.Error)
                        {
                            // On error, the record comes from the list item's '|'-separated text,
                            // not from alStatus. Field 12 is set to FAIL_DOWNLOAD, the record is
                            // written to history, and the job is cancelled.
                            glList_S2_Download.Items[iCurrentIndex].SubItems[4].ImageIndex = 5 + m_nDpiShift;   
                            string [] s = glList_S2_Download.Items[iCurrentIndex].Text.Split ('|');
                            LogNRegistry.Log2File ("" , "download error : " , "timer_Tick()");
                            s[12] = "FAIL_DOWNLOAD";
                            AddHistoryRecord (s, true, 0);                            
                            newJob.Cancel();
                        }
                        else
                        {
                            // On success, field 11 gets the local file path (download temp dir
                            // plus the file name in field 2), and column 6 shows it. Install and
                            // the "B" copy read this field later.
                            glList_S2_Download.Items[iCurrentIndex].SubItems[4].ImageIndex = 2 + m_nDpiShift;
                            string[] s = alStatus[iCurrentIndex] as string[];
                            s[11] = Path.Combine(oConfig.sDownloadTmpPath, s[2]);
                            glList_S2_Download.Items[iCurrentIndex].SubItems[6].Text = s[11];                         
                            // Entries flagged "D" in field 14 are marked done (field 12 "Y") and
                            // added to history right away, since the install step passes over
                            // them.
                            if (s[14] == "D")
                            {
                                ( alStatus[iCurrentIndex] as string[])[12] = "Y";
                                AddHistoryRecord (s , true, 0);
                            }
                            // The status file is named STATUS_STR + _PreStatus + ".txt" and is
                            // rewritten after every good item, so the file on disk holds each item
                            // finished so far. Complete is called only after the write.
                            string sStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._PreStatus);                            
                            LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sStatusFile), ref alStatus);
                            newJob.Complete();                           
                        }
                        // newJob must be null before DownloadItem sets up the next item, and the
                        // marker file BITS_Rec.txt in the status dir is removed for the ended job.
                        newJob = null;
                        File.Delete(Path.Combine(oConfig.sStatusDir, "BITS_Rec.txt"));
                        // Fewer than the total means the next item starts and polling resumes.
                        // Equal means the batch is done. A count above the total matches neither
                        // branch, so the timer stays stopped.
                        if (iCurrentCount < iTotalCount)
                        {
                            DownloadItem();
                            timer1.Start();
                        }
                        else if (iCurrentCount == iTotalCount)
                        {
                            timer1.Stop();
                            prog_S2_Current.Value = prog_S2_Current.Maximum;
                            lab_S2_Status.Text = string.Format("{0} 100% {1})", sDownloadCount, _lab_Complete);
                            Application.DoEvents();
                            ///<Reschedule the task to pass download image>               
                            if (oConfig._CurrentStatus == "8")
                            {
                                oConfig.SetStatus("0"); 
                                string[] s = alStatus[0] as string[];
                                alStatus.Clear();
                                SelfUpdate.RestartElevated(ref oConfig, ref s);
                            }
                            else if (oConfig._PreStatus == "7")
                            {
                                alStatus.Clear();
                                oConfig.SetStatus("0");
                            }
                            else
                            {
                                // Otherwise each "D" entry with a local path is marked done. A "B"
                                // entry's file is also copied, with overwrite, into the user's
                                // Documents folder, and field 8 gets the copy's path. Every entry,
                                // changed or not, is saved under the current status, and then
                                // status "3" is set.
                                ArrayList ar = new ArrayList();
                                foreach (string[] st in alStatus)
                                {
                                    if (st[11] != "" && st[14] == "D")
                                    {
                                        st[12] = "Y";
                                        if (st[0] == "B")
                                        {
                                            FileInfo sFileInfo = new FileInfo(st[11]);
                                            string sOutputFileDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + sFileInfo.Name;
                                            sFileInfo.CopyTo(sOutputFileDir, true);
                                            st[8] = sOutputFileDir;
                                        }
                                    }
                                    ar.Add(st);
                                }
                                string sStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
                                LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sStatusFile), ref ar);

                                oConfig.SetStatus("3");
                            }
                            // ActionFlow runs after SetStatus, so it sees the new status.
                            ActionFlow();
                        }
                    }
                    else timer1.Start();
                }
                else
                {
                    // No active job on this tick: every "D" entry is treated as finished and added
                    // to history here. A "B" entry is copied to Documents only when field 11 holds
                    // its downloaded file.
                    timer1.Stop();
                    prog_S2_Current.Value = prog_S2_Current.Maximum;
                    lab_S2_Status.Text = string.Format("{0} 100% {1})", sDownloadCount, _lab_Complete);
                    Application.DoEvents();                            
                    ArrayList ar = new ArrayList();
                    foreach (string[] st in alStatus)
                    {
                        if (st[14] == "D")
                        {
                            st[12] = "Y";
                            if (st[0] == "B" && st[11] != string.Empty)
                            {
                                FileInfo sFileInfo = new FileInfo(st[11]);
                                string sOutputFileDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + sFileInfo.Name;
                                sFileInfo.CopyTo(sOutputFileDir, true);
                                st[8] = sOutputFileDir;
                            }
                            // Unlike the job path, every "D" entry is written to history here,
                            // whether or not it has a local path.
                            AddHistoryRecord (st , true, 0);
                        }
                        ar.Add(st);
                    }
                    // The list is saved under _CurrentStatus, and status "3" is set before
                    // ActionFlow, as at the end of a normal batch.
                    string sStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
                    LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sStatusFile), ref ar);
                    oConfig.SetStatus("3");
                    ActionFlow();
                }
               }
            catch (Exception ex)
            {
                // Any exception stops polling and drops the job reference without cancelling the
                // job. The message has its line breaks removed so the log entry stays on one line,
                // and the window moves to tab 3.
                timer1.Stop();
                LogNRegistry.Log2File("" ,"Fail to download.[timer1_Tick][Messgae:" + ex.Message.Replace("\r\n", string.Empty) + "]" + ex.StackTrace + ex.Source, "timer1_Tick.");
                newJob = null;
                tabCoALU.SelectedIndex = 3;
            }
        }

        /// <summary>
        /// Polling and the job are paused while the question is shown. Cancel resumes both. Yes
        /// cancels the job, saves the list under the current status and moves on with status "3" on
        /// tab 5. No cancels the job and resets to status "0" without saving.
        /// </summary>
        private void btn_S2_Stop_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            if (newJob != null)
                newJob.Suspend();
            DialogResult dr = MessageBox.Show(this, _msg_StopDownload, _btn_DN_StopDownload, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dr != DialogResult.Cancel)
            {
                try
                {
                    if (newJob != null)
                    {
                        // Cancel is skipped for a job already Acknowledged or Cancelled, since
                        // those states are final.
                        if (newJob != null && newJob.State != JobState.Acknowledged && newJob.State != JobState.Cancelled)
                            newJob.Cancel();
                    }
                    if (dr == DialogResult.Yes)
                    {
                        string sFinishedStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
                        LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sFinishedStatusFile), ref alStatus);
                        alStatus.Clear();
                        glList_S2_Download.Items.Clear();
                        oConfig.SetStatus("3");
                        tabCoALU.SelectedIndex = 5;
                        Application.DoEvents();
                        ActionFlow();
                    }
                    else if (dr == DialogResult.No)
                    {
                        oConfig.SetStatus("0"); ActionFlow();
                    }
                }
                catch (Exception ex)
                {
                    LogNRegistry.Log2File("" ,ex, "frmUpdater.btn_S2_Stop_Click()");
                }
            }
            else
            {
                timer1.Start();
                if (newJob != null)
                    newJob.Resume();
            }
        }


        /// <summary>
        /// BackgroundWorker code calls this. Invoke runs pChangeTxt on the UI thread and waits for
        /// it, so the label is set before the worker goes on.
        /// </summary>
        private void ChangeTxt(string sValue)
        {
            if (lab_S3_Status.InvokeRequired)
            {
                ChangeTxtCallback p = new ChangeTxtCallback(pChangeTxt);
                this.Invoke(p, new object[] { sValue });
            }
            else
                pChangeTxt(sValue);
        }

        /// <summary>
        /// Same pattern as ChangeTxt, for the selected tab. DoEvents runs first, on whichever
        /// thread calls.
        /// </summary>
        private void ChangeTab(int sTabIndex)
        {
            Application.DoEvents();
            if (tabCoALU.InvokeRequired)
            {
                ChangeTabCallback p = new ChangeTabCallback(pChangeTab);
                this.Invoke(p, new object[] { sTabIndex });
            }
            else
                pChangeTab(sTabIndex);
        }

        private void pChangeTxt(string sValue)
        {
            lab_S3_Status.Text = sValue;
        }

        private void pChangeTab(int sTabIndex)
        {
            tabCoALU.SelectedIndex = sTabIndex;
        }


        #endregion

        #region Backgroundwork Event

        /// <summary>
        /// Runs on the worker thread. oUI.bCancel, set by the stop button, is checked before each
        /// entry, so an install already under way finishes first. Once the flag is set, the loop
        /// passes over the rest without changing them.
        /// </summary>
        private void bwS3_DoWork(object sender, DoWorkEventArgs e)
        {
            oUI = new UpdateItems();           
            oConfig.AddALUinRun();
            for (int i = 0; i < alStatus.Count; ++i)
            {
                if (!oUI.bCancel)
                {
                    // Icon 3 (plus the DPI shift) marks the entry as in progress. An entry whose
                    // local file is missing keeps this icon.
                    glList_S3_Install.Items[i].SubItems[4].ImageIndex = 3 + m_nDpiShift;
                    string s = string.Format("{0} ({1}/{2})", sInstall, (i + 1).ToString(), alStatus.Count.ToString());
                    ChangeTxt(s);
                    sNotifyText = s;
                    string[] s2 = alStatus[i] as string[];

                    ///<locate the file existence
                    if (s2[11] != string.Empty && s2[14] != "D")
                    {
                        if (File.Exists(s2[11]))
                        {
                            int iResult = 0;
                            // For "M" entries iResult stays 0, and success is read from
                            // oUI._Success, not from a return code.
                            if (s2[0] == "M") oUI.InstallDoc(ref s2[2], ref s2[7], ref oConfig);
                            else if (s2[0] == "B") {
                                // A "B" entry is not installed. It is copied into Documents,
                                // marked done and recorded, and continue bypasses the _Success
                                // check, which belongs to the last real install.
                                s2[12] = "Y";
                                glList_S3_Install.Items[i].SubItems[4].ImageIndex = 4 + m_nDpiShift;
                                FileInfo sFileInfo = new FileInfo(s2[11]);
                                string sOutputFileDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + sFileInfo.Name;
                                sFileInfo.CopyTo(sOutputFileDir, true);
                                s2[8] = sOutputFileDir;
                                AddHistoryRecord(s2, true, 0);
                                continue;
                            }
                            else iResult = oUI.InstallDriver(ref s2[2], ref s2[7], ref oConfig);

                            if (oUI._Success)
                            {
                                LogNRegistry.Log2File ("" , "Installation Succeeded", "bwS3_DoWork");
                                s2[12] = "Y";
                                glList_S3_Install.Items[i].SubItems[4].ImageIndex = 4 + m_nDpiShift;
                                AddHistoryRecord(s2, true, iResult);
                            }
                            else
                            {
                                LogNRegistry.Log2File("" ,"Installation Failed", "bwS3_DoWork");
                                s2[12] = "FAIL_INSTALL";
                                glList_S3_Install.Items[i].SubItems[4].ImageIndex = 5 + m_nDpiShift;
                                // When field 15 is "P", a failed install also shows the message
                                // stored in the registry, if there is one.
                                if (s2[15] == "P")
                                {
                                    string sFixPackError = LogNRegistry.GetRegistry_FixPackError();
                                    if (sFixPackError != string.Empty)
                                        MessageBox.Show(this, sFixPackError, _frm_AppName);
                                }
                                AddHistoryRecord(s2, true, iResult);
                            }
                        }
                    }
                    else if (s2[14] == "D" && s2[12] == "Y")
                    {
                        glList_S3_Install.Items[i].SubItems[4].ImageIndex = 2 + m_nDpiShift;
                    }
                    else
                    {
                        glList_S3_Install.Items[i].SubItems[4].ImageIndex = 5 + m_nDpiShift;
                    }
                }
            }
            // Setting e.Cancel makes RunWorkerCompleted see Cancelled rather than a normal finish.
            if (oUI.bCancel)
                e.Cancel = true;
        }

        /// <summary>
        /// Cancelled and finished runs both save alStatus under the current status, show tab 6 and
        /// move on to status "4". After an error, only the message is logged and the status stays
        /// as it was.
        /// </summary>
        private void bwS3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string sInstalledStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, oConfig._CurrentStatus);
            if (e.Error != null)
            {
                LogNRegistry.Log2File("" ,e.Error.Message ,"bwS3_RunWorkerCompleted");
            }
            else if (e.Cancelled)
            {
                LogNRegistry.Log2File("" ,"e.Cancelled" , "bwS3_RunWorkerCompleted");
                LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sInstalledStatusFile), ref alStatus);
                ChangeTab(6);
                oConfig.SetStatus("4");
                ActionFlow();
            }
            else
            {
                LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir, sInstalledStatusFile), ref alStatus);
                ChangeTab(6);
                oConfig.SetStatus("4");    
                ActionFlow();                
            }
        }

        /// <summary>
        /// OK sets the flag that DoWork checks before each entry, so the entry being installed
        /// still runs to its end.
        /// </summary>
        private void btn_S3_StopInstall_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show(this, _msg_StopInstall, _btn_IN_StopInstall, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dr == DialogResult.OK)
            {
                oUI.bCancel = true;
                bwS3.CancelAsync();

            }
        }

        /// <summary>
        /// Status "0" is set before Close, so FormClosed's check on "0" can remove the run entry.
        /// </summary>
        private void btn_S4_Finish_Click(object sender, EventArgs e)
        {
            oConfig.SetStatus("0");
            this.Close();
        }

        private void frmUpdater_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each step has a catch of its own, so one that throws is logged and skips none of the
            // saves after it.
            try
            {
                // The entry added by AddALUinRun is removed only by an admin process whose status
                // is back at "0". Every ALU_Notify process is then ended.
                if (VistaSecurity.IsAdmin() && oConfig._CurrentStatus == "0")
                    oConfig.DeleteALUinRun();
                foreach (Process proc in Process.GetProcessesByName("ALU_Notify"))
                    proc.Kill();
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("", ex, "frmUpdater_FormClosed");
            }
            try
            {
                if (manager != null)
                    manager.Dispose();
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("", ex, "frmUpdater_FormClosed");
            }
            try
            {
                // History and hidden lists are written only when their flags show something
                // changed.
                if (_bHasUpdate)
                    SaveDriver_History();
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("", ex, "frmUpdater_FormClosed");
            }
            try
            {
                if (_bAddHidden)
                    SaveDriver_Hidden();
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("", ex, "frmUpdater_FormClosed");
            }
            try
            {
                // SetAutoUpdate runs before Application.Exit, which ends the message loop.
                oConfig.SetAutoUpdate();
                Application.Exit();
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("", ex, "frmUpdater_FormClosed");
            }
        }
        #endregion

        #region History

        /// <summary>
        /// The previous file is first renamed to ".old", replacing any older ".old". If that fails
        /// it is logged and the write still goes ahead. Each HistoryRec becomes a Record element
        /// with five attributes and its node fields joined by '|' as text, the layout
        /// ReadDriver_History reads back.
        /// </summary>
        private void SaveDriver_History()
        {
            try
            {
                //====ReName old one
                if (File.Exists(oConfig.sHistoryFile.Replace(".xml", ".old")))
                    File.Delete(oConfig.sHistoryFile.Replace(".xml", ".old"));
                if (File.Exists(oConfig.sHistoryFile))
                    File.Move(oConfig.sHistoryFile, oConfig.sHistoryFile.Replace(".xml", ".old"));
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("" ,ex, "SaveDriver_Hidden");
            }
            XmlWriterSettings xmlSetting = new XmlWriterSettings();
            xmlSetting.Encoding = Encoding.UTF8;
            xmlSetting.CloseOutput = true;
            // Creating the writer on an existing path overwrites the file. CloseOutput makes Close
            // also close the file stream.
            XmlWriter w = XmlWriter.Create(oConfig.sHistoryFile, xmlSetting);
            w.WriteStartDocument();
            w.WriteStartElement("ALU_History");
            foreach (HistoryRec h in oConfig.g_al_HistoryRecords)
            {
                string sValue = string.Join("|", h.m_saNodeInfo);
                w.WriteStartElement("Record");
                w.WriteAttributeString("OpDate", h.m_szOpDate);
                w.WriteAttributeString("OpDateDetail", h.m_szOpDateDetail);
                w.WriteAttributeString("Reinstallable", h.m_szReInstallable);
                w.WriteAttributeString("Hide", h.m_szHide);
                w.WriteAttributeString("LocalPath", h.m_szLocalFilePath);
                w.WriteValue(sValue);
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.Close();
            // On Vista or later, the user running the updater is given FullControl, so its
            // unelevated window can rewrite the file that an elevated run wrote.
            if (!VistaSecurity.IsVistaOrHigher()) return;
            FileSecurity fileSecurity = File.GetAccessControl(oConfig.sHistoryFile);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(oConfig.sHistoryFile, fileSecurity);
        }

        /// <summary>
        /// A missing file returns before UpdateHistoryPage is called. XmlResolver is null, so no
        /// external entities or DTDs are fetched. The list is cleared before filling, so a reload
        /// does not duplicate records.
        /// </summary>
        private void ReadDriver_History()
        {
            if (!File.Exists(oConfig.sHistoryFile)) return;
            try
            {
                FileStream fsReadHistoryXmlFile = new FileStream(oConfig.sHistoryFile, FileMode.Open, FileAccess.Read);
                StreamReader readHistoryFile = new StreamReader(fsReadHistoryXmlFile);
                string strReadHistoryData = readHistoryFile.ReadToEnd();
                readHistoryFile.Close();
                fsReadHistoryXmlFile.Close();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(strReadHistoryData);
                XmlElement root = doc.DocumentElement;
                oConfig.g_al_HistoryRecords.Clear();
                for (int i = 0; i < root.ChildNodes.Count; ++i)
                {
                    XmlNode n = root.ChildNodes[i];
                    HistoryRec h = new HistoryRec();
                    h.m_saNodeInfo = n.InnerText.Split('|');
                    // A Record without one of these attributes throws here. The catch keeps the
                    // records read so far, and the page is still refreshed after it.
                    h.m_szOpDate = n.Attributes["OpDate"].Value;
                    h.m_szOpDateDetail = n.Attributes["OpDateDetail"].Value;
                    h.m_szReInstallable = n.Attributes["Reinstallable"].Value;
                    h.m_szHide = n.Attributes["Hide"].Value;
                    h.m_szLocalFilePath = n.Attributes["LocalPath"].Value;
                    oConfig.g_al_HistoryRecords.Add(h);
                }
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("" ,ex, "ReadDriver_History");
            }
            UpdateHistoryPage();
        }

        /// <summary>
        /// Escape clears the description box and leaves the selection as it is.
        /// </summary>
        private void glList_History_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                txt_history_Description.Text = string.Empty;
            }
        }

        /// <summary>
        /// A left click shows the focused item's column 4, with "^nl;" markers turned into line
        /// breaks. Any other button sets bRight and sends a synthetic left press and release at the
        /// pointer, so a left click follows. On that click the flag opens the detail menu at the
        /// click point, then clears.
        /// </summary>
        private void glList_History_Click(object sender, EventArgs e)
        {
            MouseEventArgs em = (MouseEventArgs )e;
            if (em.Button == MouseButtons.Left)
            {
                GlacialList gList = (GlacialList)sender;
                if (gList.FocusedItem != null)
                {
                    string str = gList.FocusedItem.SubItems[4].Text;
                    str = str.Replace("^nl;", "\r\n");
                    txt_history_Description.Text = str;
                    if (bRight)
                    {
                        System.Drawing.Point pt = new System.Drawing.Point(em.X, em.Y);
                        ContextMenu m = new ContextMenu();
                        m.MenuItems.Add(0, new MenuItem(_msg_HistoryDetail, new EventHandler(HistoryDetail_Click)));
                        bRight = false;
                        m.Show(gList, pt);
                    }
                }
            }
            else
            {
                bRight = true;
                mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
                mouse_event(MOUSEEVENTF_LEFTUP | MOUSEEVENTF_WHEEL, 0, 0, 100, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The record is taken from m_CurrentIdx_glHistoryPage, set by SelectedIndexChanged, not
        /// from FocusedItem, so the two have to match.
        /// </summary>
        protected void HistoryDetail_Click(object sender, EventArgs e)
        {
            System.Drawing.Point ptListView;
            System.Drawing.Point pt = Control.MousePosition;
            ptListView = new Point(pt.X,Control.MousePosition .Y );
            if (glList_History.FocusedItem != null)
            {
                HistoryRec h = oConfig.g_al_HistoryRecords[m_CurrentIdx_glHistoryPage] as HistoryRec;
                frmHistoryDetail f = new frmHistoryDetail(h, ptListView, this);
                f.StartPosition=FormStartPosition.CenterParent ;
                // Yes with a missing local file shows the dialog again. Any other result, or a
                // completed Yes, ends the loop through break.
                while (true)
                {
                    DialogResult res = f.ShowDialog(this);
                    if (res == DialogResult.Yes)
                    {
                        if (!File.Exists(h.m_szLocalFilePath))
                            continue;
                        bUserReinstall = true;
                        // The array is cloned so that clearing field 14 (the "D" flag) leaves the
                        // stored history record as it was.
                        string[] sta = (string[])(h.m_saNodeInfo.Clone() );
                        sta[14] = "";
                        ArrayList ar = new ArrayList();
                        ar.Add(sta);
                        // A one-entry list is written as status file "1". SetStatus("2", "1") then
                        // marks download as finished so the flow goes straight to install.
                        string sNewStatusFile = string.Format("{0}{1}.txt", oConfig.STATUS_STR, "1");
                        LogNRegistry.SaveDataFile(Path.Combine(oConfig.sStatusDir,sNewStatusFile ), ref ar);
                        oConfig.SetStatus("2", "1"); ////Download finished.Begin to install
                        ///<Check if administrative or not. If not, bring the elevated service and then restart the process
                        if (!VistaSecurity.IsAdmin())
                        {
                            try
                            {
                                string sTempExe = Path.Combine(oConfig.sInstalledDir, "ALU.exe");
                                VistaSecurity.RestartElevated(sTempExe );
                            }
                            catch(Exception ex)
                            {
                                // If the elevated restart throws, status goes back to ("1", "0").
                                oConfig.SetStatus("1", "0");
                            }
                        }
                        else
                            ActionFlow();
                    }
                    break;
                }
            }
        }

        private void glList_History_SelectedIndexChanged(object source, ClickEventArgs e)
        {
            // A negative index, meaning no item, is ignored. Otherwise the index is stored for
            // HistoryDetail_Click and the description refreshed.
            if (e.ItemIndex >= 0)
            {
                m_CurrentIdx_glHistoryPage = e.ItemIndex;

                string str = ((GlacialList)source).FocusedItem.SubItems[4].Text;                
                str = str.Replace("^nl;", "\r\n");
                txt_history_Description.Text = str;
            }
        }


        #endregion

        #region Config



        /// <summary>
        /// Maps the checked option to a day count kept as a string: month "30", week "7", day "1",
        /// anything else "0".
        /// </summary>
        private void rad_Setting_Click(object sender, EventArgs e)
        {
            if (rad_Set_Month.Checked)
            {
                oConfig.sAutoUpdate = "30";             
            }
            else if (rad_Set_Week.Checked)
            {
                oConfig.sAutoUpdate = "7";
            }
            else if (rad_set_Day.Checked)
            {
                oConfig.sAutoUpdate = "1";
            }
            else
            {
                oConfig.sAutoUpdate = "0";
            }


        }

        #endregion

        #region BackGround ALU


        private void frmUpdater_Move(object sender, EventArgs e)
        {
            // The first Move event after start sends the window straight to the tray. The balloon
            // shows for 30000 ms unless the status is "7".
            if (bfirst == true)
            {
                timer_TrayIcon.Start();
                m_notifyicon.Visible = true;
                m_notifyicon.BalloonTipText = LRO + sNotifyText;
                if (oConfig._CurrentStatus != "7")
                    m_notifyicon.ShowBalloonTip(30000);
                this.Hide();
                bfirst = false;
            }
            else if (this.WindowState == FormWindowState.Minimized)
            {
                timer_TrayIcon.Start() ;
                m_notifyicon.Visible = true;
                m_notifyicon.BalloonTipText = LRO + sNotifyText;
                if (oConfig._CurrentStatus != "7")
                {
                    m_notifyicon.ShowBalloonTip(30000);
                }
                this.Hide();
            }
            else
            {
                this.Show();
                m_notifyicon.Visible = false;
                // When the window is restored during status "2" or "3", the system menu's Close
                // item is greyed.
                if (oConfig._CurrentStatus == "2" || oConfig._CurrentStatus=="3")
                {
                    EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_GRAYED);
                }
            }
        }

        private void timer_TrayIcon_Tick(object sender, EventArgs e)
        {
            // Cycles through four icons, 1 to 4 and back to 1. Any other value shows icon 4 and
            // restarts the cycle at 1.
            switch (_iDisplayIcon)
            {
                case 1:
                    m_notifyicon.Icon = Resources.LiveUpdate_01;
                    _iDisplayIcon = 2;
                    break;
                case 2:
                    m_notifyicon.Icon = Resources.LiveUpdate_02;
                    _iDisplayIcon = 3;
                    break;
                case 3:
                    m_notifyicon.Icon = Resources.LiveUpdate_03;
                    _iDisplayIcon = 4;
                    break;
                case 4:
                    m_notifyicon.Icon = Resources.LiveUpdate_04;
                    _iDisplayIcon = 1;
                    break;
                default:
                    m_notifyicon.Icon = Resources.LiveUpdate_04;
                    _iDisplayIcon = 1;
                    break;
            }
        }


        protected void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected void Hide_Click(object sender, EventArgs e)
        {
            Hide();
        }

        protected void Show_Click(object sender, EventArgs e)
        {
            Show();
        }

        private void m_notifyicon_DoubleClick(object sender, EventArgs e)
        {            
            this.ShowInTaskbar = true;
            // The tray animation stops only when the window was minimized. The form is then shown
            // and restored.
            if (this.WindowState == FormWindowState.Minimized)
            {
                timer_TrayIcon.Stop();
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
        }
        #endregion        

        #region About ALU

        private void picALU_MouseClick(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region Help

        private void UpdateHelpPage()
        {
            try
            {
                // Setting Url starts navigation without waiting for it, so Document may still be
                // null. The encoding is set only when it exists.
                webBrowser_help.Url = new Uri(Path.Combine(oConfig.sInstalledDir, szHelpFile));
                if (webBrowser_help.Document != null)
                    webBrowser_help.Document.Encoding = "utf-8";
            }
            catch (Exception ex)
            {
                // If the help path cannot be made into a Uri or loaded, the English help page is
                // used instead.
                webBrowser_help.Url = new Uri(Path.Combine(oConfig.sInstalledDir, @"Help\Help_en.htm"));
                if (webBrowser_help.Document != null)
                    webBrowser_help.Document.Encoding = "utf-8";
            }
        }

        private void OpenHelp()
        {
            try
            {
                // Looks for a process named sHelpProcessName whose main window title equals
                // sHelpMainTitle. Process queries can throw, and the error goes to the event log.
                Process[] list_proc = Process.GetProcessesByName(sHelpProcessName);
                bool bRunning = false;
                if (list_proc.Length > 0)
                    foreach (Process proc in list_proc)
                        if (proc.MainWindowTitle == sHelpMainTitle)
                        {
                            bRunning= true;
                            break;
                        }                    
            }
            catch (Exception ex)
            {
                string strEventText = string.Format("Exception =[{0}][{1}]  [{2}]", ex.Message, ex.Source, ex.StackTrace);
                LogNRegistry.LogEvent(strEventText, EventLogEntryType.Error, "sBtn_Help_Click");
            }

        }


        #endregion

        #region Hidden

        /// <summary>
        /// Uses the same ".old" backup step as the history file. Each list item's text is split on
        /// '|' and fields 0–4, 6, 9 and 11 become attributes, with the full text as the element
        /// value. An item with fewer than 12 fields throws here, and the exception reaches the
        /// caller.
        /// </summary>
        private void SaveDriver_Hidden()
        {
            try
            {
                //====ReName old one
                if (File.Exists(oConfig.sHiddenFile.Replace(".xml", ".old")))
                    File.Delete(oConfig.sHiddenFile.Replace(".xml", ".old"));
                if (File.Exists(oConfig.sHiddenFile))
                    File.Move(oConfig.sHiddenFile, oConfig.sHiddenFile.Replace(".xml", ".old"));
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("" ,ex, "SaveDriver_Hidden");
            }
            XmlWriterSettings xmlSetting = new XmlWriterSettings();
            xmlSetting.Encoding = Encoding.UTF8;
            xmlSetting.CloseOutput = true;
            XmlWriter w = XmlWriter.Create(oConfig.sHiddenFile, xmlSetting);
            w.WriteStartDocument();
            w.WriteStartElement("Root");
            string sValue = string.Empty;
            string[] ssNodeInfo = null;
            for (int i = 0; i < glList_Hidden.Count; ++i)
            {
                sValue = glList_Hidden.Items[i].Text;
                ssNodeInfo = sValue.Split('|');
                w.WriteStartElement("Items");
                w.WriteAttributeString("Type", ssNodeInfo[0]);///<Type
                w.WriteAttributeString("Version", ssNodeInfo[1]);///<Version
                w.WriteAttributeString("Download", ssNodeInfo[2]);///<Download
                w.WriteAttributeString("Size", ssNodeInfo[3]);///<Size
                w.WriteAttributeString("Reboot", ssNodeInfo[4]);///<Reboot
                w.WriteAttributeString("DisplayName", ssNodeInfo[6]);///<DisplayName
                w.WriteAttributeString("Desc", ssNodeInfo[9]);///<Desc
                w.WriteAttributeString("LocalPath", ssNodeInfo[11]);///<LocalPath
                w.WriteValue(sValue);
                w.WriteEndElement();             
                ssNodeInfo = null;
            }
            w.WriteEndElement();
            w.Close();
            if (!VistaSecurity.IsVistaOrHigher()) return;
            FileSecurity fileSecurity = File.GetAccessControl(oConfig.sHiddenFile);
            fileSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(oConfig.sHiddenFile, fileSecurity);
        }


        /// <summary>
        /// Only each element's text is used and its attributes are ignored. The text is added both
        /// to the list control, which is cleared first, and to g_lst_HiddenItems as a split array.
        /// </summary>
        private void ReadDriver_Hidden()
        {
            try
            {
                if (!File.Exists(oConfig.sHiddenFile)) return;
                FileStream fsReadHiddenXmlFile = new FileStream(oConfig.sHiddenFile, FileMode.Open, FileAccess.Read);
                StreamReader readHiddenFile = new StreamReader(fsReadHiddenXmlFile);
                string strReadHiddenData = readHiddenFile.ReadToEnd();
                fsReadHiddenXmlFile.Close();
                readHiddenFile.Close();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(strReadHiddenData);
                XmlElement root = doc.DocumentElement;
                glList_Hidden.Items.Clear();
                strReadHiddenData = string.Empty;
                for (int i = 0; i < root.ChildNodes.Count; ++i)
                {
                    XmlNode n = root.ChildNodes[i];
                    glList_Hidden.Items.Add(n.InnerText);
                    string[] sNodeInfo = n.InnerText.Split('|');
                    oConfig.g_lst_HiddenItems.Add(sNodeInfo);
                }
            }
            catch (Exception ex)
            {
                LogNRegistry.Log2File("" ,ex, "[2880]frmUpdater.ReadDriver_Hidden()");
            }
        }

        /// <summary>
        /// A match needs the target to equal all fields joined by '|', compared exactly. For
        /// example, "A|1.0" matches only an item whose fields are "A" and "1.0".
        /// </summary>
        private bool CheckHiddenExist(string _szTarget)
        {
            foreach (string[] s in oConfig.g_lst_HiddenItems)
                if (string.Join("|", s) == _szTarget)
                    return true;
            return false;
        }

        /// <summary>
        /// Rebuilds the list from g_lst_HiddenItems. Each item's text is its joined fields, which
        /// SaveDriver_Hidden later splits. The columns show name (6), version (1), formatted size
        /// (3) and description (9), and field 4 "Y" gets the reboot icon.
        /// </summary>
        private void UpdateHiddenPage()
        {
            glList_Hidden.Items.Clear();
            txt_Hide_Detail.Text = string.Empty;
            for (int i = 0; i < oConfig.g_lst_HiddenItems.Count; ++i)
            {
                glList_Hidden.Items.Add(string.Join("|", oConfig.g_lst_HiddenItems[i] as string[]));
                var item = (string[])oConfig.g_lst_HiddenItems[i];
                ///<Set the bootable icon
                if (item[4] == "Y") glList_Hidden.Items[i].SubItems[0].ImageIndex = m_nDpiShift;
                glList_Hidden.Items[i].SubItems[1].Text = item[6];
                glList_Hidden.Items[i].SubItems[2].Text = item[1];
                glList_Hidden.Items[i].SubItems[3].Text = Common.DisplayBytes(item[3]);
                glList_Hidden.Items[i].SubItems[4].Text = item[9];
            }
            // The hidden count is stored before ShowLeftPic runs.
            oConfig.Sum_Hidden = oConfig.g_lst_HiddenItems.Count;
            ShowLeftPic();
        }

        #endregion
    }
}
